/*
 * Abstract database connection: subclasses open, close and connect with credentials to a native
 * handle, then run statements; LastError starts empty.
 */
using System;
using Logging;

namespace Base
{
	/// <summary>
	/// Summary description for Connection.
	/// </summary>
	public abstract class Connection
	{
		public string Location;
		protected bool opened;
		public string LastError = "";
		protected Log log = new Log("");

		public abstract bool Open();
		public abstract void Close();
		public abstract IntPtr Connect(string DatabaseName, string host, string user, string passwd);
		public abstract UInt64 Execsql(string query);
		public abstract UInt32 Opensql(string query);	
	}
}
