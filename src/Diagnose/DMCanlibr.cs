/*
 * Maps CanLibr objects to the dbcanlibrary table. init names the object type and the table. The
 * constructor that takes a CanLibr loads either the row matching that object's ID or every row,
 * and CreateTable builds the two-column table. PopulateFields and PopulateObject copy Name between
 * the object and the field layer, one in each direction.
 */
using Base;
using Logging;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace Diagnose
{
    public class DMCanlibr : DMBase
    {
        #region GUI METHODS

        protected override void init()
        {
            PDObject = typeof(CanLibr);
            Tablename = "dbcanlibrary";
        }

        public DMCanlibr(DataBase dbase, bool lijst)
            : base(dbase, lijst, null, null)
        {
        }

        public DMCanlibr(Base.DataBase dbQuery, CanLibr message)
            : base(dbQuery, false, null, null)
        {
            // init has to run before the queries below, because they build their text from
            // Tablename.
            this.init();

            // A null message, or one whose Id reports nullid, falls through to loading the whole
            // table.
            if ((message != null) && !message.Id.nullid())
            {
                message.Id.dbaseType = this.Dbase.dataBaseType; //exec with right syntax

                this.ExecuteSql("Select * from " + Tablename + " where ID = " + message.Id.Id);
            }
            else
            {
                this.ExecuteSql("Select * from " + Tablename);
            }
        }

        public bool CreateTable()
        {
            string sSql = "CREATE TABLE IF NOT EXISTS " + Tablename + " (Id VARCHAR (32), "
                                                                + "Name  VARCHAR (255), "
                            + "PRIMARY KEY (id))";
            return (this.ExecuteSql(sSql));
        }

        public override void PopulateFields(PDBase pdObject)
        {
            BField Velden = null;

            // A Name field is filled, marked for report and given a display length of 20 only when
            // GetField returns one.
            Velden = this.GetField("Name", Fieldtype.Text, -1);
            if (Velden != null)
            {
                Velden.Report = true;
                Velden.setMyStringValue((pdObject as CanLibr).Name);
                Velden.Displaylength = 20;
                Velden.FieldType = Fieldtype.Text;
            }
        }

        /// <summary>
        /// Both Name and info receive the value of the Name field.
        /// </summary>
        public override void PopulateObject(PDBase pdObject)
        {
            (pdObject as CanLibr).Name = this.GetField("Name", Fieldtype.Text, -1).getStringValue();
            (pdObject as CanLibr).info = this.GetField("Name", Fieldtype.Text, -1).getStringValue();
        }

        #region Delete

        public override bool DeleteFromAllTables(Base.PDBase ObjectToDelete)
        {
            throw new NotImplementedException();
        }

        #endregion Delete
        #endregion GUI METHODS
    }
}
