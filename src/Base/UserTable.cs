/*
 * Describes a table by its name, a comma-separated list of index fields and a field to show.
 */
using System;

namespace Base
{
    public class UserTable
    {
        string name;
        string indexFields;
        string showField;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ShowField
        {
            get { return showField; }
            set { showField = value; }
        }


        public string IndexFields
        {
            get { return indexFields; }
            set { indexFields = value; }
        }

        /// <summary>
        /// Splits on commas without trimming: "id,date" gives "date" for 1 and "" for 2, while "id,
        /// date" gives " date".
        /// </summary>
        public string IndexName(int indexnr=0)
        {
            string indexName = "";
            string[] indexFieldArray = IndexFields.Split(',');
            if ( indexFieldArray.Length > indexnr ) indexName = indexFieldArray[indexnr];
            return indexName;
        }

        public UserTable(string tableName, string tableIndexFields, string infoField = "")
        {
            name = tableName;
            indexFields = tableIndexFields;
            showField = infoField;
        }

    }
}
