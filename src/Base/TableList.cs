/*
 * Keeps tables in insertion order; Add allows duplicates, and FindTable returns the first exact,
 * case-sensitive name match or null.
 */
using System.Collections.Generic;

namespace Base
{
    public class TableList
    {
        List<UserTable> tableList = new List<UserTable>();

        public List<UserTable> UserTableList
        {
            get { return tableList; }
        }

        public TableList()
        {
        }

        public void Add(string tableName, string indexFields, string infoField = "")
        {
            tableList.Add(new UserTable(tableName, indexFields, infoField));

        }
        public UserTable FindTable(string tableName)
        {
            return tableList.Find(ut => ut.Name == tableName);
        }
    }
}
