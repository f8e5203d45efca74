/*
 * Formats one CAN message record from its thirteen named fields, either as fixed-width text or as
 * semicolon-separated text, for lists built on PDBList. Both formats read the same fields in the
 * same order and apply the same padding.
 */
namespace Diagnose
{
    using Base;

    /// <summary>
    /// List type for CAN message records, whose construction is passed straight to PDBList.
    /// </summary>
    public class CanMessLijst : PDBList
    {
        public CanMessLijst(System.Type t, DMBase dmObject, DMBase dbload) : base(t, dmObject, dbload)
        {
        }

        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            // Column widths are 25, 6, 10, 4 and 5, then 3 for each of Data1 to Data8, so a record
            // is at least 74 characters long. PadRight never truncates, so a value longer than its
            // width shifts every later column to the right.
            return Fields.getFieldByName("DeltaTime").FValue.PadRight(25)
                + Fields.getFieldByName("ExtendedId").FValue.PadRight(6)
                + Fields.getFieldByName("CanId").FValue.PadRight(10)
                + Fields.getFieldByName("Rtr").FValue.PadRight(4)
                + Fields.getFieldByName("DataLength").FValue.PadRight(5)
                + Fields.getFieldByName("Data1").FValue.PadRight(3)
                + Fields.getFieldByName("Data2").FValue.PadRight(3)
                + Fields.getFieldByName("Data3").FValue.PadRight(3)
                + Fields.getFieldByName("Data4").FValue.PadRight(3)
                + Fields.getFieldByName("Data5").FValue.PadRight(3)
                + Fields.getFieldByName("Data6").FValue.PadRight(3)
                + Fields.getFieldByName("Data7").FValue.PadRight(3) 
                + Fields.getFieldByName("Data8").FValue.PadRight(3);
            
        }
        public override string makeDelimitedRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            // Keeps the fixed-width padding, so each value carries trailing spaces before its
            // separator; for example a DataLength of "8" becomes "8    ;". Data8 is last and gets
            // no semicolon after it.
            return Fields.getFieldByName("DeltaTime").FValue.PadRight(25) + ";"
                + Fields.getFieldByName("ExtendedId").FValue.PadRight(6) + ";"
                + Fields.getFieldByName("CanId").FValue.PadRight(10) + ";"
                + Fields.getFieldByName("Rtr").FValue.PadRight(4) + ";"
                + Fields.getFieldByName("DataLength").FValue.PadRight(5) + ";"
                + Fields.getFieldByName("Data1").FValue.PadRight(3) + ";"
                + Fields.getFieldByName("Data2").FValue.PadRight(3) + ";"
                + Fields.getFieldByName("Data3").FValue.PadRight(3) + ";"
                + Fields.getFieldByName("Data4").FValue.PadRight(3) + ";"
                + Fields.getFieldByName("Data5").FValue.PadRight(3) + ";"
                + Fields.getFieldByName("Data6").FValue.PadRight(3) + ";"
                + Fields.getFieldByName("Data7").FValue.PadRight(3) + ";"
                + Fields.getFieldByName("Data8").FValue.PadRight(3);
        }
    }
}
