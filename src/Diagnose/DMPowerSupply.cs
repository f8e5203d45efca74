/*
 * Maps PowerSupply objects to and from the "dbpowersupply" table. init fixes the object type and
 * table name, and CreateTable builds that table if it is missing. The PowerSupply constructor runs
 * a SELECT for one row or for all rows. PopulateFields copies an object's properties into the
 * named fields for writing, and PopulateObject reads the fields back into an object, then resolves
 * its linked Parameter.
 */
using System;
using Base;

namespace Diagnose
{
    public class DMPowerSupply : DMBase
    {
        #region implementations

        /// <summary>
        /// Sets the object type the base class builds from each row, and the table every query in
        /// this class names.
        /// </summary>
        protected override void init()
        {
            PDObject = typeof(PowerSupply);
            Tablename = "dbpowersupply";
        }



        #endregion

        public DMPowerSupply(DataBase dbase, bool lijst)
            : base(dbase, lijst, null, null)
        {
        }

        /// <summary>
        /// <para>Create the Powersupply database table with all Powersupply fieldnames</para>
        /// <para>If the database table already exists this query will return without action.</para>
        /// </summary>
        public bool CreateTable()
        {
            // Column widths match the display lengths set in PopulateFields for code (6) and
            // Command (12). OKResponse is a one-character column even though PopulateFields treats
            // it as Boolean.
            string sql = "CREATE TABLE IF NOT EXISTS " + Tablename + " (Id VARCHAR (32), name VARCHAR(255) NULL, IDParameter VARCHAR(32) NULL, code VARCHAR(6), Command Varchar(12), Response Varchar(50),  OKResponse Varchar(1), PRIMARY KEY (id))";
            return ExecuteSql(sql);
        }

        public DMPowerSupply(DataBase dbQuery, PowerSupply powersupply)
            : base(dbQuery, false, null, null)
        {
            // Called before the query because Tablename is only set inside init.
            init();
            // A missing object or a null id selects the whole table instead of one row.
            if ((powersupply != null) && (!powersupply.Id.nullid()))
            {
                // Tags the id with this connection's database type before its value is placed in
                // the query text.
                powersupply.Id.dbaseType = Dbase.dataBaseType;
                ExecuteSql("Select * from " + Tablename + " where ID = " + powersupply.Id.Id);
            }
            else
            {
                ExecuteSql("Select * from " + Tablename);
            }
        }

        public override void PopulateFields(PDBase pdObject)
        {
            // Each field is filled only when GetField returns one; a null result skips that
            // property without error.
            BField f = null;

            f = GetField("Name", Fieldtype.Char, -1);
            if (f != null)
            {
                // Name, Code and Command are the three report columns. The other fields get no
                // Report or Displaylength here.
                f.Report = true;
                f.Displaylength = 20;
                f.DisplayName = "Name";
                f.FieldType = Fieldtype.Char;
                f.setMyStringValue(((PowerSupply)pdObject).Name);
            }


            f = GetField("Code", Fieldtype.Char, -1);
            if (f != null)
            {
                f.Report = true;
                f.Displaylength = 6;
                f.DisplayName = "Code";
                f.FieldType = Fieldtype.Char;
                f.setMyStringValue(((PowerSupply)pdObject).Code);
            }

            f = GetField("Command", Fieldtype.Char, -1);
            if (f != null)
            {
                f.Report = true;
                f.Displaylength = 12;
                f.DisplayName = "Command";
                f.FieldType = Fieldtype.Char;
                f.setMyStringValue(((PowerSupply)pdObject).Command);
            }


            f = GetField("Response", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "Response";
                f.FieldType = Fieldtype.Char;
                f.setMyStringValue(((PowerSupply)pdObject).Response);
            }

            f = GetField("OkResponse", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "OkResponse";
                // Declared as a Char field but switched to Boolean, so setBoolValue fills it from
                // OkResponse.
                f.FieldType = Fieldtype.Boolean;
                f.setBoolValue(((PowerSupply)pdObject).OkResponse);
            }

            f = GetField("IDParameter", Fieldtype.Char, -1);
            if (f != null)
            {
                f.DisplayName = "IDParameter";
                f.FieldType = Fieldtype.QuotedString;
                // With no linked parameter, an empty quoted string is stored rather than a null
                // id.
                if (((PowerSupply)pdObject).parameter != null)
                {
                    f.setQuotedStringValue(((PowerSupply)pdObject).parameter.Id.strId);
                }
                else
                {
                    f.setQuotedStringValue("");
                }
            }
        }

        public override void PopulateObject(PDBase pdObject)
        {
            // Iedere database klase die van DBFieldsclass overerft moet deze methode implementeren
            // De database velden worden gebruikt om een Object te vullen.

            // 1. fill the PD Object manually from database fields
            ((PowerSupply)pdObject).Name = GetField("Name", Fieldtype.Char, -1).getStringValue();
            ((PowerSupply)pdObject).Code = GetField("Code", Fieldtype.Char, -1).getStringValue();
            ((PowerSupply)pdObject).Command = GetField("Command", Fieldtype.Char, -1).getStringValue();
            ((PowerSupply)pdObject).Response = GetField("Response", Fieldtype.Char, -1).getStringValue();
            ((PowerSupply)pdObject).OkResponse = GetField("OkResponse", Fieldtype.Char, -1).getBoolValue();
            ((PowerSupply)pdObject).IDParameter = GetField("IDParameter", Fieldtype.Char, -1).getStringValue();
            ((PowerSupply)pdObject).CreateParameter();// create Parameter 

            // Unlike PopulateFields, these lookups use GetField's result without a null check. For
            // Name "PS1" and parameter "Volt", info becomes "PS1 - Volt"; with no parameter it is
            // just "PS1".
            if (((PowerSupply)pdObject).parameter == null)
            {
                ((PowerSupply)pdObject).info = GetField("Name", Fieldtype.Char, -1).getStringValue();
            }
            else
            {
                ((PowerSupply)pdObject).info = GetField("Name", Fieldtype.Char, -1).getStringValue() + " - " + ((PowerSupply)pdObject).parameter.Name;
            }
        }
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            // Always reports false and touches no table.
            return false;
        }
    }

}
