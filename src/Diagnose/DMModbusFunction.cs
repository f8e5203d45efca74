/*
 * Maps ModbusFunction objects to the dbmodbusfunction table. The query constructor selects one row
 * or the whole table. PopulateFields writes the object's strings into the record, together with
 * the id of any linked parameter. PopulateObject reads them back, then calls CreateParameter to
 * load the linked parameter. It then builds info from the name and that parameter.
 */
using System.Linq;
using Base;

namespace Diagnose {
    public class DMModbusFunction : DMBase {

        /// <summary>
        /// Sets the type and table name; the query constructor needs Tablename before it builds
        /// SQL.
        /// </summary>
        protected override void init() {
            PDObject = typeof(ModbusFunction);
            Tablename = "dbmodbusfunction";
        }

        /// <summary>
        /// Querey constructor voor lijst van modbus
        /// </summary>
        /// <param name="dbase">database waaruit een lijst geproduceerd moet worden</param>
        public DMModbusFunction(DataBase dbase, bool lijst) : base(dbase, lijst) {
        }

        /// <summary>
        /// The short widths (address 3, code 6, Parameter and Value 4) match the display lengths
        /// that PopulateFields sets for those fields.
        /// </summary>
        public bool CreateTable() {
            string stSQL = "CREATE TABLE IF NOT EXISTS " + Tablename + " (Id VARCHAR (32), address VARCHAR(3), code VARCHAR(6), name VARCHAR(255) NULL, Parameter Varchar(4),  Value Varchar(4), functie VARCHAR(15) NULL, IDParameter VARCHAR(32) NULL, PRIMARY KEY (id))";
            
            return ExecuteSql(stSQL);
        }


        /// <summary>
        /// Querey constructor voor een database veld
        /// </summary>
        public DMModbusFunction(DataBase dbQuery, ModbusFunction modbusfunction) : base(dbQuery, false) {
            // Runs before ExecuteSql so Tablename is filled in.
            init();
            // A non-null id selects one row. A null object, or a null id, reads the whole table.
            if (modbusfunction != null && !modbusfunction.Id.nullid()) {
                modbusfunction.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where ID = " + modbusfunction.Id.Id);
            } else {
                ExecuteSql("Select * from " + Tablename);
            }
        }


        /// <summary>
        /// Each block is skipped when GetField finds no field of that name.
        /// </summary>
        public override void PopulateFields(PDBase pdObject) {
            Base.BField bf = null;

            bf = GetField("Name");
            if (bf != null) {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = "Name";
                bf.FieldType = Fieldtype.T_STRING;
                bf.setMyStringValue((pdObject as ModbusFunction).Name);
            }
            bf = GetField("Address");
            if (bf != null) {
                bf.Report = true;
                bf.Displaylength = 3;
                bf.DisplayName = "Address";
                bf.FieldType = Fieldtype.T_STRING;
                bf.setMyStringValue((pdObject as ModbusFunction).Address);
            }
            bf = GetField("Code");
            if (bf != null) {
                bf.Report = true;
                bf.Displaylength = 6;
                bf.DisplayName = "Code";
                bf.FieldType = Fieldtype.T_STRING;
                bf.setMyStringValue((pdObject as ModbusFunction).Code);
            }
            // The column is named functie; its display name and the object property are
            // "function".
            bf = GetField("functie");
            if (bf != null) {
                bf.Report = true;
                bf.Displaylength = 15;
                bf.DisplayName = "function";
                bf.FieldType = Fieldtype.T_STRING;
                bf.setMyStringValue((pdObject as ModbusFunction).function);
            }
            // The Parameter column holds MParameter, a short text value. The link to a parameter
            // record is the separate IDParameter column.
            bf = GetField("Parameter");
            if (bf != null) {
                bf.Report = true;
                bf.Displaylength = 4;
                bf.DisplayName = "Parameter";
                bf.FieldType = Fieldtype.T_STRING;
                bf.setMyStringValue((pdObject as ModbusFunction).MParameter);
            }
            bf = GetField("Value");
            if (bf != null) {
                bf.Report = true;
                bf.Displaylength = 4;
                bf.DisplayName = "Value";
                bf.FieldType = Fieldtype.T_STRING;
                bf.setMyStringValue((pdObject as ModbusFunction).Value);
            }
            bf = GetField("IDParameter");
            if (bf != null) {
                bf.DisplayName = "IDParameter";
                bf.FieldType = Fieldtype.T_QSTRING;
                // IDParameter is filled only when a parameter is linked; otherwise the field is
                // cleared.
                if ((pdObject as ModbusFunction).parameter != null) {
                    // Writes the linked parameter's own strId, not the object's IDParameter
                    // property.
                    bf.setQuotedStringValue((pdObject as ModbusFunction).parameter.Id.strId);
                } else {
                    bf.setQuotedStringValue("");
                }
            }


        }

        /// <summary>
        /// De velden lezen schrijven naar het object en daarna het object laden
        /// </summary>
        public override void PopulateObject(PDBase pdObject) {
            (pdObject as ModbusFunction).Address = GetField("Address").getStringValue();
            (pdObject as ModbusFunction).Code = GetField("Code").getStringValue();
            (pdObject as ModbusFunction).Name = GetField("Name").getStringValue();
            (pdObject as ModbusFunction).function = GetField("functie").getStringValue();
            (pdObject as ModbusFunction).MParameter = GetField("Parameter").getStringValue();
            (pdObject as ModbusFunction).Value = GetField("Value").getStringValue();
            (pdObject as ModbusFunction).IDParameter = GetField("IDParameter").getStringValue();
            (pdObject as ModbusFunction).CreateParameter(false);

            // Runs after CreateParameter, so info is just the name when no parameter is linked.
            // Otherwise it is "name - parameter name": Name "Pump" with parameter "Speed" gives
            // "Pump - Speed".
            if ((pdObject as ModbusFunction).parameter == null)
                (pdObject as ModbusFunction).info = GetField("Name").getStringValue() ;
            else
                (pdObject as ModbusFunction).info = GetField("Name").getStringValue() + " - " + (pdObject as ModbusFunction).parameter.Name;

        }
        /// <summary>
        /// Returns false and deletes nothing from any table.
        /// </summary>
        public override bool DeleteFromAllTables(PDBase ObjectToDelete) {
            return false;
        }
    }
}
