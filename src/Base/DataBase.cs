/*
 * Base for one kind of database. It holds the connection, the name, the table list and the active
 * and opened flags, and leaves opening, backup, restore and query creation to each kind. DMBase
 * gets its query from GetNewQuery and checks dataBaseType.
 */
using Logging;

namespace Base
{
    public abstract class DataBase
    {
        protected Logging.Log log = new Log("");

        protected DataBase() {}
		protected string databaseName = "";
		TableList tablelist = null;
		bool active = false;
		bool opened = false;
 		public DataBaseType dataBaseType{get;set;}
 		
        public Connection connection = null;

		public TableList TableList {
			get {return this.tablelist; }
			set {this.tablelist = value;}
		}

        public bool Active
        {
           get {return this.active; }
		   set {this.active = value; }
		} 

		public bool Opened
        {
           get {return this.opened; }
		   set {this.opened = value; }
		} 
 
		public string DatabaseName{
			get{return this.databaseName;}
		}
		
		/// <summary>
		/// Returns the same name as DatabaseName.
		/// </summary>
		public string DatasourceName
        {
			get{return this.databaseName;}
		}

		public abstract bool Open(string database,string Host, string User,string Passwd) ;
        
        /// <summary>
        /// Closes the connection, marks the database inactive and clears its name; Opened is left
        /// as it is.
        /// </summary>
        public void close()
        {
            this.connection.Close();
            this.Active = false;
            this.databaseName = "";
        }

        #region abstracts
        public abstract void Backup	(string database,string Host = "", string User = "",string Passwd = "",string location = "");
		public abstract void Restore (string database,string Host = "", string User = "",string Passwd = "",string pad = "");
		public abstract DMDQuery GetNewQuery();
		#endregion abstracts
	}
}
