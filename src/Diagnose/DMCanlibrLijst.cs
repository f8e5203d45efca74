/*
 * A PDBList of CanLibr entries that can turn fields into a plain text record and look entries up
 * by name or id.
 */
using System;


using Base;
using Logging;

namespace Diagnose
{
	public class DMCanlibrLijst : PDBList
	{
		public DMCanlibrLijst (Type t,DMBase dmObject,DMBase dbload):base(t,dmObject,dbload)
		{
		}

		public override string makeTextRecord (FieldList Fields,FieldList SelectedFields = null)
		{
			string recStr = "";
			// Joins every field's Value in order, each followed by a space.
			foreach (  BField bfield in Fields.fieldList) {
				recStr += bfield.Value + " ";
			}
			return recStr;
		}

		private CanLibr GetCanLibByName(string name)
		{
			return  (CanLibr)_pdBaseList.Find ((cli) => (cli as CanLibr).Name == name);
		}

		public CanLibr FindByName(string p)
		{
			return GetCanLibByName (p);
		}

		public CanLibr FindById(string id)
		{
			// Returns the first entry whose Id.strId equals id.
			return (CanLibr)_pdBaseList.Find ((cli) => (cli as CanLibr).Id.strId == id);
		}
	}
}
