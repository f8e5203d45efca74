/*
 * Two file-backed DataBase types that differ only in the query object they create. Each keeps a
 * file name, given to its constructor or set through the Filename property, and GetNewQuery hands
 * the database itself to a new SpaceTextQuery or TextQuery.
 */
using System;
using Base;

namespace TextFile
{
    class SpaceTextDatabase : DataBase
    {
        string filename = "";

        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        public SpaceTextDatabase(string Filename)
        {
            filename = Filename;
        }

        public override void Backup(string database, string Host = "", string User = "", string Passwd = "", string location = "")
        {
            throw new NotImplementedException();
        }

        public override void Restore(string database, string Host = "", string User = "", string Passwd = "", string pad = "")
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Succeeds without using any of its arguments; the file to work on is held in Filename
        /// rather than passed here.
        /// </summary>
        public override bool Open(string database, string Host = "", string User = "", string Passwd = "")
        {
            return true;
        }

        /// <summary>
        /// Each call creates a separate query bound to this instance.
        /// </summary>
        public override DMDQuery GetNewQuery()
        {
            return new SpaceTextQuery(this);
        }

    }

    class TxtDatabase : DataBase
    {
        string filename = "";
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// Leaves Filename empty until it is set through the property.
        /// </summary>
        public TxtDatabase()
        {
             
        }
    
        public TxtDatabase(string Filename)
        {
            filename = Filename;
        }

        public override void Backup(string database, string Host = "", string User = "", string Passwd = "", string location = "")
        {
            throw new NotImplementedException();
        }

        public override void Restore(string database, string Host = "", string User = "", string Passwd = "", string pad = "")
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Returns true whatever is passed, as the space-separated variant does.
        /// </summary>
        public override bool Open(string database, string Host = "", string User = "", string Passwd = "")
        {
            return true;
        }

        public override DMDQuery GetNewQuery()
        {
            return new TextQuery(this);
        }

    }

}
