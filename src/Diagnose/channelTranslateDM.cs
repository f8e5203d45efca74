/*
 * Holds one ChannelTranslate row, which pairs a ZifPin with usage and channel names for V5 and V6,
 * together with its data manager and text list. Field mapping is passed to the base
 * PopulateSimpleFields and PopulateSimpleObject helpers with the ChannelTranslate type.
 */
namespace Diagnose
{
	using System;
    using Base;

    public class ChannelTranslate : PDBase
    {
        public string ZifPin { get; set; }
        public string V5Usage { get; set; }
        public string V5NIPCBChannelName { get; set; }
        public string V5NILabVChannelName { get; set; }

        public string V6Usage { get; set; }
        public string V6NIPCBChannelName { get; set; }
        public string V6NILabVChannelName { get; set; }

        public ChannelTranslate() : base(true)
        { 
            // Records DMChannelTranslate and ChannelTranslateLijst as this object's data manager
            // and list types.
            DatamanagerType = typeof(DMChannelTranslate);
            DataListType = typeof(ChannelTranslateLijst);
        }
 
    }

    public class DMChannelTranslate : DMBase
    {
        protected override void init()
        {
            Tablename = "ChannelTranslate";
        }

        public DMChannelTranslate(DataBase dbase, bool lijst): base(dbase, lijst){}

        public override void PopulateFields(PDBase pdObject)
        {
            PopulateSimpleFields(pdObject, typeof(ChannelTranslate));
        }
        public override void PopulateObject(PDBase pdObject)
        {
            // After the base copy, info is set to ZifPin and V5Usage joined by a space.
            PopulateSimpleObject(pdObject, typeof(ChannelTranslate));
            (pdObject as ChannelTranslate).info = GetField("ZifPin", Fieldtype.Text, -1).getStringValue() + " " + GetField("V5Usage", Fieldtype.Text, -1).getStringValue();
        }
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            return false;
        }
    }

    public class ChannelTranslateLijst : PDBList
    {
        public ChannelTranslateLijst(System.Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload) { return; }
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            String tmp = "";
            foreach (BField fld in Fields.fieldList)
            {
                // Joins all field values, each followed by a space, which leaves a trailing space.
                tmp = tmp + fld.Value + " ";
            }
            return tmp;
        }

    }
}
