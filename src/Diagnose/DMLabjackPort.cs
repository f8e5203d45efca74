/*
 * Maps LabjackPort objects to rows of dblabjackport, filtered by a configuration name. The
 * constructor that takes a port and a config reads matching rows, quoting the config text in the
 * style of the connected database. PopulateFields writes a port's settings into the row's fields,
 * with readable display values for direction and port type. PopulateObject reads them back, then
 * calls CreateParameter so the linked parameter is loaded and the info text built.
 */
using System;
using System.Linq;
using Base;

namespace Diagnose
{
	public class DMLabjackPort : DMBase
	{
		protected override void init ()
		{
			this.PDObject = typeof(LabjackPort);
			Tablename = "dblabjackport";
		}

		public DMLabjackPort(DataBase dbase, bool lijst)
			: base(dbase, lijst, null, null)
		{

		}

		public bool CreateTable()
		{
			// id Field and Primary key must be present. Fields should be COma seperated, no blanks
			string query;
			query = "CREATE TABLE IF NOT EXISTS " + Tablename + " (Id VARCHAR (32), name VARCHAR(255) NULL, port VARCHAR(4) NULL, direction VARCHAR(1) NULL, porttype int NULL, channel int NULL, devider int NULL, portnr int NULL, IDConfig VARCHAR(255) NULL, IDParameter VARCHAR(32) NULL, PRIMARY KEY (id))";
			return ExecuteSql(query);
		}

		/// <summary>
		/// For SqlLite a single quote is doubled, since those queries wrap the text in single
		/// quotes, so a'b becomes a''b; other databases get a backslash before each backslash and
		/// double quote, because their queries use double quotes. Null yields an empty string.
		/// </summary>
		private String QuoteSafe(String text)
		{
			if (text == null)
				return "";
			if (Dbase.dataBaseType == DataBaseType.SqlLite)
				return text.Replace("'", "''");
			return text.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		/// <summary>
		/// A row matches when IDConfig contains the config text or contains "all" anywhere, so one
		/// row can serve several configurations; init runs first to set Tablename.
		/// </summary>
		public DMLabjackPort(DataBase dbQuery, LabjackPort labjackport, String config)
			 : base(dbQuery, false, null, null)
		{
			init();
			if (labjackport != null && !labjackport.Id.nullid())
			{
				labjackport.Id.dbaseType = Dbase.dataBaseType;
				// The parentheses keep the ID condition applied to both LIKE tests; without them a
				// row containing "all" would match whatever its ID.
				if (Dbase.dataBaseType == DataBaseType.SqlLite)
					ExecuteSql("Select * from " + Tablename + " where (IDConfig like '%" + QuoteSafe(config) + "%' OR IDConfig like \'%all%\') AND ID = " + labjackport.Id.Id);
				else
					ExecuteSql("Select * from " + Tablename + " where (IDConfig like \"%" + QuoteSafe(config) + "%\" OR IDConfig like \"%all%\") AND ID = " + labjackport.Id.Id);
			}
			else
			{
				// Without a port Id every matching row is returned, sorted by portnr.
				if (Dbase.dataBaseType == DataBaseType.SqlLite)
					ExecuteSql("Select * from " + Tablename + " where IDConfig like '%" + QuoteSafe(config) + "%' OR IDConfig like '%all%' order by portnr");
				else
					ExecuteSql("Select * from " + Tablename + " where IDConfig like \"%" + QuoteSafe(config) + "%\" OR IDConfig like \"%all%\" order by portnr");
			}

		}

		public override void PopulateFields(PDBase pdObject)
		{
			BField Fi = null;

			Fi = GetField("Port", Fieldtype.None);
			if (Fi != null)
			{
				Fi.Report = true;
				Fi.Displaylength = 6;
				Fi.FieldLength = 30;
				Fi.setMyStringValue(((LabjackPort)pdObject).Port);
				Fi.FieldType = Fieldtype.String;
			}

			Fi = GetField("Name", Fieldtype.None);
			if (Fi != null)
			{
				Fi.Report = true;
				Fi.setMyStringValue(((LabjackPort)pdObject).Name);
				Fi.Displaylength = 35;
				Fi.FieldLength = 35;
				Fi.FieldType = Fieldtype.String;
			}

			Fi = GetField("direction", Fieldtype.None);
			if (Fi != null)
			{
				Fi.Report = true;
				Fi.Displaylength = 3;
				Fi.FieldLength = 10;
				// direction is stored as a bool; true means an output port.
				Fi.FieldType = Fieldtype.Bool;
				Fi.setBoolValue(((LabjackPort)pdObject).Out);
				// "In " keeps a trailing space so both display values are three characters wide,
				// matching Displaylength 3.
				if (((LabjackPort)pdObject).Out)
					Fi.DisplayValue = "Out";
				else
					Fi.DisplayValue = "In ";
			}

			Fi = GetField("porttype", Fieldtype.None);
			if (Fi != null)
			{
				Fi.Report = true;
				Fi.Displaylength = 10;
				Fi.FieldType = Fieldtype.Int;
				Fi.setIntValue(((LabjackPort)pdObject).PortType);
				// Shows the IOPortType member name for the stored number; Enum.GetName gives null
				// when the number is not a defined member.
				Fi.DisplayValue = Enum.GetName(typeof(IOPortType), (IOPortType)((LabjackPort)pdObject).PortType);
			}

			Fi = GetField("channel", Fieldtype.None);
			if (Fi != null)
			{
				Fi.Report = true;
				Fi.Displaylength = 4;
				Fi.FieldType = Fieldtype.Int;
				Fi.setIntValue(((LabjackPort)pdObject).Channel);
			}

			Fi = GetField("portnr", Fieldtype.None);
			if (Fi != null)
			{
				Fi.Report = true;
				Fi.Displaylength = 5;
				Fi.DisplayName = "Nr.";
				Fi.FieldType = Fieldtype.Int;
				Fi.setIntValue(((LabjackPort)pdObject).PortNr);
			}

			Fi = GetField("devider", Fieldtype.None);
			if (Fi != null)
			{
				Fi.Report = true;
				Fi.Displaylength = 5;
				Fi.DisplayName = "devider";
				Fi.FieldType = Fieldtype.Int;
				Fi.setIntValue(((LabjackPort)pdObject).Devider);
			}

			Fi = GetField("IDConfig", Fieldtype.None);
			if (Fi != null)
			{
				Fi.Report = true;
				Fi.setMyStringValue(((LabjackPort)pdObject).IDConfig);
				Fi.Displaylength = 35;
				Fi.FieldType = Fieldtype.String;
			}

			Fi = GetField("IDParameter", Fieldtype.None);
			if (Fi != null)
			{
				Fi.DisplayName = "IDParameter";
				Fi.FieldType = Fieldtype.UnQuotedString;
				// Written only when a parameter is loaded; a port with no parameter clears the field.
				if (((LabjackPort)pdObject).parameter != null)
				{
					Fi.setQuotedStringValue(((LabjackPort)pdObject).parameter.Id.strId);
				}
				else
				{
					Fi.setQuotedStringValue("");
				}
			}
		}

		/// <summary>
		/// IDParameter, Channel, Devider, Out and PortType must be set before CreateParameter,
		/// which copies them into a newly loaded parameter; if a parameter is already attached it
		/// is kept and these values are not copied into it.
		/// </summary>
		public override void PopulateObject(PDBase pdObject)
		{

			((LabjackPort)pdObject).Port = GetField("Port", Fieldtype.None).getStringValue();
			((LabjackPort)pdObject).Name = GetField("Name", Fieldtype.None).getStringValue();
			((LabjackPort)pdObject).Out = GetField("direction", Fieldtype.None).getBoolValue();
			((LabjackPort)pdObject).Devider = GetField("devider", Fieldtype.None).getIntValue();
			((LabjackPort)pdObject).PortType = GetField("porttype", Fieldtype.None).getIntValue();
			((LabjackPort)pdObject).Channel = GetField("channel", Fieldtype.None).getIntValue();
			((LabjackPort)pdObject).PortNr = GetField("portnr", Fieldtype.None).getIntValue();
			((LabjackPort)pdObject).IDConfig = GetField("IDConfig", Fieldtype.None).getStringValue();
			((LabjackPort)pdObject).IDParameter = GetField("IDParameter", Fieldtype.None).getStringValue();
			((LabjackPort)pdObject).CreateParameter();
			// info is Name alone, or "Name - parameter name" when a parameter was found: Name Pump
			// with parameter Flow gives "Pump - Flow".
			if (((LabjackPort)pdObject).parameter == null)
				((LabjackPort)pdObject).info = GetField("Name", Fieldtype.None).getStringValue();
			else
				((LabjackPort)pdObject).info = GetField("Name", Fieldtype.None).getStringValue() + " - " + ((LabjackPort)pdObject).parameter.Name;
		}

		public override bool DeleteFromAllTables(PDBase ObjectToDelete)
		{
			throw new NotImplementedException();
		}
	}
}
