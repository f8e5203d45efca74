/*
 * Maps TurboData measurement rows to and from the dbturbodata table on top of DMBase, which
 * supplies ExecuteSql, GetField and the Tablename slot. Every constructor calls init first, so
 * Tablename is set before any query string is built. A constructor can then load one row, the
 * whole table or every row under one TurboAct master. PopulateFields copies an object's values
 * into the loaded fields together with report and display settings, and PopulateObject reads them
 * back. Doubles pass through the en-US format in both directions, so a stored value parses back
 * the same on any machine culture.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Base;

namespace TurboActObjects
{
    /// <summary>
    /// This class holds only the mapping between TurboData members and columns; DMBase does the
    /// loading, the field lookup and the writing.
    /// </summary>
    public class DMTurboData : DMBase
    {
        /// <summary>
        /// Sets only the table name that every query and CreateTable concatenate, so it must run
        /// before any SQL is built.
        /// </summary>
        protected override void init()
        {
            Tablename = "dbturbodata";
        }

        /// <summary>
        /// Runs no query; only the table name is set.
        /// </summary>
        public DMTurboData(DataBase dbQuery) : base(dbQuery)
        {
            init();
        }

        public DMTurboData(DataBase dbQuery, TurboData turboData) : base(dbQuery)
        {
            // The select runs only when the row has a non-null id; otherwise the whole table is
            // read.
            init();
            if (turboData != null && !turboData.Id.nullid())
            {
                // The id goes into the SQL text as Id.Id returns it, with no quotes added here, so
                // that string form is what the database compares with the ID column.
                ExecuteSql("Select * from " + Tablename + " where ID = " + turboData.Id.Id);
            }
            else
            {
                // A null turboData also reaches this branch, so the constructor reads every row of
                // the table instead of failing.
                ExecuteSql("Select * from " + Tablename);
            }
        }

        public DMTurboData(DataBase dbQuery, TurboAct turboAct) : base(dbQuery)
        {
            // When turboAct is null, no select runs at all. The TurboData constructor above reads
            // the whole table in that case.
            init();

            if (turboAct != null)
            {
                // The id takes the database type before it is put into the query, so ids are
                // rendered for the active database.
                turboAct.Id.dbaseType = Dbase.dataBaseType;
                if (Dbase.dataBaseType == DataBaseType.Sqlite)
                {
                    // SQLite orders MeasureIndex as stored, while other databases cast it to
                    // decimal so that index 10 sorts after 9 and not after 1.
                    ExecuteSql("Select * from " + Tablename + " where IdMaster = " + turboAct.Id.Id + " order by MeasureIndex");
                }
                else
                {
                    // CreateTable declares MeasureIndex as VARCHAR (3), so a plain order by would
                    // sort it as text. For example, stored values 1, 2 and 10 come back as 1, 10,
                    // 2 without the cast and as 1, 2, 10 with it.
                    ExecuteSql("Select * from " + Tablename + " where IdMaster = " + turboAct.Id.Id + " order by cast(MeasureIndex as decimal)");
                }
            }
        }

        /// <summary>
        /// IF NOT EXISTS leaves an existing table untouched, so adding a column to this statement
        /// does not change a table that is already there. The result is whatever ExecuteSql
        /// reports.
        /// </summary>
        public bool CreateTable()
        {
            // This schema holds Id, priority and a column for every field mapped below.
            String stringQuery = "CREATE TABLE IF NOT EXISTS " + Tablename + "(" + "Id" + " VARCHAR (32), " +
                                                                                "Angle VARCHAR (20) NULL, " +
                                                                                "DutyCycle VARCHAR (20), " +
                                                                                "Torque VARCHAR (20), " +
                                                                                "ClockWise VARCHAR (1), " +
                                                                                TurboData.CST_dbGoldAngle + " VARCHAR (20), " +
                                                                                TurboData.CST_dbGoldTorque + " VARCHAR (20), " +
                                                                                TurboData.CST_dbMeasureIndex + " VARCHAR (3), " +
                                                                                TurboData.CST_dbTorqueTest + " VARCHAR (1), " +
                                                                                TurboData.CST_dbDiff + " VARCHAR (20), " +
                                                                                TurboData.CST_dbGdiff + " VARCHAR (20), " +
                                                                                TurboData.CST_dbGTdiff + " VARCHAR (20), " +
                                                                                TurboData.CST_dbClearance + " VARCHAR (20), " +
                                                                                PDBase.CST_dbIdMaster + " VARCHAR (32), " +
                                                                                "priority int, " +
                                                                                "PRIMARY KEY (id))";
            return ExecuteSql(stringQuery);
        }

        /// <summary>
        /// Copies the object into the database fields. A field that the loaded table lacks is
        /// skipped without error.
        /// </summary>
        public override void PopulateFields(PDBase pdObject)
        {
            // One BField variable is reused for every column. Each lookup is null-checked, so when
            // the table has no such column, that member is simply left out of the write.
            BField bf = null; ;

            // Column names come from the TurboData CST_db constants and display names from the
            // matching CST_ constants. Changing a CST_db constant also changes the column that
            // PopulateObject reads.
            bf = GetField(TurboData.CST_dbAngle);
            if (bf != null)
            {
                bf.Report = true;
                // Every numeric block sets the report flag, display width, display name and type
                // before the value, in the same sequence. Only MeasureIndex uses a different width
                // and also sets a storage length.
                bf.Displaylength = 20;
                bf.DisplayName = TurboData.CST_Angle;
                bf.FieldType = Fieldtype.FTdouble;
                // Doubles are written in en-US format, so the decimal point is always a dot
                // whatever the local culture is.
                bf.setDoubleValue((pdObject as TurboData).Angle, "en-US");
            }

            bf = GetField(TurboData.CST_dbGoldAngle);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboData.CST_GoldAngle;
                bf.FieldType = Fieldtype.FTdouble;
                bf.setDoubleValue((pdObject as TurboData).GoldAngle, "en-US");
            }

            bf = GetField(TurboData.CST_dbDutyCycle);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboData.CST_DutyCycle;
                bf.FieldType = Fieldtype.FTdouble;
                bf.setDoubleValue((pdObject as TurboData).DutyCycle, "en-US");
            }

            bf = GetField(TurboData.CST_dbTorque);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboData.CST_Torque;
                bf.FieldType = Fieldtype.FTdouble;
                bf.setDoubleValue((pdObject as TurboData).Torque, "en-US");
            }

            bf = GetField(TurboData.CST_dbGoldTorque);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboData.CST_GoldTorque;
                bf.FieldType = Fieldtype.FTdouble;
                bf.setDoubleValue((pdObject as TurboData).GoldTorque, "en-US");
            }

            bf = GetField(TurboData.CST_dbMeasureIndex);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 15;
                // MeasureIndex takes three characters, which is room for indexes up to 999.
                bf.FieldLength = 3;
                bf.DisplayName = TurboData.CST_MeasureIndex;
                bf.FieldType = Fieldtype.FTint;
                // The index goes through setDoubleValue with the en-US format while the field type
                // is FTint, and PopulateObject reads it back with getIntValue.
                bf.setDoubleValue((pdObject as TurboData).MeasureIndex, "en-US");
            }

            bf = GetField(TurboData.CST_dbClockWise);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboData.CST_ClockWise;
                bf.FieldType = Fieldtype.FTbool;
                // CreateTable gives ClockWise and TorqueTest VARCHAR (1) columns, so whatever form
                // setBoolValue stores has to fit in one character.
                bf.setBoolValue((pdObject as TurboData).ClockWise);
            }

            bf = GetField(TurboData.CST_dbTorqueTest);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboData.CST_TorqueTest;
                bf.FieldType = Fieldtype.FTbool;
                bf.setBoolValue((pdObject as TurboData).TorqueTest);
            }

            bf = GetField(TurboData.CST_dbDiff);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboData.CST_Diff;
                bf.FieldType = Fieldtype.FTdouble;
                bf.setDoubleValue((pdObject as TurboData).Diff, "en-US");
            }

            bf = GetField(TurboData.CST_dbGdiff);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboData.CST_Gdiff;
                bf.FieldType = Fieldtype.FTdouble;
                bf.setDoubleValue((pdObject as TurboData).Gdiff, "en-US");
            }

            bf = GetField(TurboData.CST_dbGTdiff);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboData.CST_GTdiff;
                bf.FieldType = Fieldtype.FTdouble;
                bf.setDoubleValue((pdObject as TurboData).GTdiff, "en-US");
            }

            bf = GetField(TurboData.CST_dbClearance);
            if (bf != null)
            {
                bf.Report = true;
                bf.Displaylength = 20;
                bf.DisplayName = TurboData.CST_Clearance;
                bf.FieldType = Fieldtype.FTdouble;
                bf.setDoubleValue((pdObject as TurboData).Clearance, "en-US");
            }

            // IdMaster links each measurement to its TurboAct; it is the column that the TurboAct
            // constructor filters on.
            bf = GetField(PDBase.CST_dbIdMaster);
            if (bf != null)
            {
                // The master link is indexed. A live Master object wins over the stored IDMaster;
                // if both are missing, the field keeps its old value.
                bf.FieldType = Fieldtype.FTid;
                bf.HasIndex = true;
                if ((pdObject as TurboData).Master != null)
                {
                    // The id is written quoted, which matches the VARCHAR (32) type that
                    // CreateTable gives this column.
                    bf.setQuotedStringValue((pdObject as TurboData).Master.Id.strId);
                }
                else if (!String.IsNullOrEmpty((pdObject as TurboData).IDMaster))
                {
                    // PopulateObject fills IDMaster but sets no Master, so this branch lets a
                    // reloaded object keep its link when it is written back.
                    bf.setQuotedStringValue((pdObject as TurboData).IDMaster);
                }
            }
        }

        /// <summary>
        /// The reverse of PopulateFields. Unlike there, GetField is not null-checked, so every
        /// column read must exist in the result set.
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
            (pdObject as TurboData).Angle = GetField(TurboData.CST_dbAngle).getDoubleValue("en-US");
            (pdObject as TurboData).GoldAngle = GetField(TurboData.CST_dbGoldAngle).getDoubleValue("en-US");
            (pdObject as TurboData).DutyCycle = GetField(TurboData.CST_dbDutyCycle).getDoubleValue("en-US");
            (pdObject as TurboData).Torque = GetField(TurboData.CST_dbTorque).getDoubleValue("en-US");
            (pdObject as TurboData).GoldTorque = GetField(TurboData.CST_dbGoldTorque).getDoubleValue("en-US");
            (pdObject as TurboData).MeasureIndex = GetField(TurboData.CST_dbMeasureIndex).getIntValue();
            (pdObject as TurboData).ClockWise = GetField(TurboData.CST_dbClockWise).getBoolValue();
            (pdObject as TurboData).TorqueTest = GetField(TurboData.CST_dbTorqueTest).getBoolValue();
            (pdObject as TurboData).IDMaster = GetField(PDBase.CST_dbIdMaster).getStringValue();
            (pdObject as TurboData).info = GetField(TurboData.CST_dbMeasureIndex).getStringValue();
            (pdObject as TurboData).infoDisplay = "Index";
            (pdObject as TurboData).Diff = GetField(TurboData.CST_dbDiff).getDoubleValue("en-US");

            (pdObject as TurboData).Gdiff = GetField(TurboData.CST_dbGdiff).getDoubleValue("en-US");
            (pdObject as TurboData).GTdiff = GetField(TurboData.CST_dbGTdiff).getDoubleValue("en-US");
            (pdObject as TurboData).Clearance = GetField(TurboData.CST_dbClearance).getDoubleValue("en-US");
        }
        public override bool DeleteFromAllTables(PDBase ObjectToDelete)
        {
            // Returns false for every object and issues no SQL, so this mapper never removes
            // measurement rows.
            return false;
        }
    }
}
