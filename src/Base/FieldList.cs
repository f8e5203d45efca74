/*
 * Builds SQL SELECT, CREATE TABLE, UPDATE and INSERT text from a list of BField column
 * descriptions, adjusting identifier quoting and column types to the chosen database type. Every
 * builder reads the fields through the fieldList property, which sorts them by TabOrder first, so
 * columns always come out in tab order. The id column is passed in separately, placed first and
 * skipped when it shows up among the fields. For Access, names found in the reserved-word list and
 * fields that use a display name are wrapped in square brackets. For MySQLClient, names go in
 * backticks. The lookup helpers return fields by name, property name or index.
 */
using System;
using Diagnose;
using System.Collections.Generic;
namespace Base
{
	public class FieldList
	{
        /// <summary>
        /// Fills the reserved-word list that the Access branches check, so those column names get
        /// square brackets in generated SQL.
        /// </summary>
        public FieldList(){
             reservedAccessList.Add("ANY" );
            reservedAccessList.Add("MAX"	 );
            reservedAccessList.Add("MIN"	 );
            reservedAccessList.Add("VALUE" );
            reservedAccessList.Add("USAGE" );
            reservedAccessList.Add("DEFAULT" );
            reservedAccessList.Add("ON" );
            reservedAccessList.Add("TIMESTAMP" ); 
            reservedAccessList.Add("POSITION" );
            reservedAccessList.Add("SIZE");

            reservedAccessList.Add ("Starter engine");
		}

        /// <summary>
        /// Compares case-insensitively through ToUpper: "Value" matches "VALUE" and returns true.
        /// Find returns null when nothing matches, and IsNullOrEmpty turns that into false.
        /// </summary>
        private bool checkReservedWord(string word)
        {
            return (!string.IsNullOrEmpty(reservedAccessList.Find(test => (test.ToUpper() == word.ToUpper()))));
        }

		/// <summary>
		/// Holds the words that force bracket quoting for Access. Only the constructor fills it.
		/// </summary>
		List<string> reservedAccessList = new List<string> ();
        List<BField> _FieldList = new List<BField>();
        private ListManipulation listManipulation = new ListManipulation();

        /// <summary>
        /// Each read sorts by TabOrder in ascending order and stores the result back in _FieldList.
        /// Index lookups done after any query builder has run therefore see tab order, not the
        /// order fields were added.
        /// </summary>
        public List<BField> fieldList
        {
            get
            {
                _FieldList = listManipulation.Sort_List<BField>("Ascending", "TabOrder", this._FieldList);
                return _FieldList;
            }
        }

        public int FieldListCount
        {
			get{ return _FieldList.Count; }
        }

		/// <summary>
		/// Selects the quoting style, the CREATE TABLE form and the column types. Set it before
		/// calling any of the query builders.
		/// </summary>
		public DataBaseType dataBaseType { get; set; }

        //a method to construct an sql command
		public string GetSelectQuery(string tabel, string IdIdentifier)
        {
			string buffer = "";
            // The id column always comes first. Every other column is appended with a leading
            // comma, so the list never needs trimming.
            buffer = "SELECT " + IdIdentifier;
            foreach(BField mf in fieldList)
            {
                // The id field is skipped here because it was already written right after SELECT.
                // The match ignores case.
                if(mf.Name.ToUpper() != IdIdentifier.ToUpper())
				{
					if (dataBaseType == DataBaseType.Access) 
					{
						// For Access, a reserved or display-named column is bracketed and
						// `continue` skips the generic branches below. Any other Access column
						// falls through and is written bare.
						if (checkReservedWord (mf.Name) || mf.UseDisplayName) 
						{
							if (mf.UseDisplayName)
								buffer = buffer + ",[" + mf.DisplayName + "]";
							else
								buffer = buffer + ",[" + mf.Name + "]";
							continue;
                        }
					}
					// Only MySQLClient gets backticks. Every other database type, plain Access
					// names included, gets the bare DisplayName or Name.
					if (dataBaseType == DataBaseType.MySQLClient) 
					{
						if (mf.UseDisplayName)
							buffer = buffer + ",`" + mf.DisplayName + "`";
						else
							buffer = buffer + ",`" + mf.Name + "`";
					}
					else if(mf.UseDisplayName)
							buffer = buffer + "," + mf.DisplayName;
					else
                    	buffer = buffer + "," + mf.Name;
                }
            }
            // The table name is appended verbatim, for example "SELECT ID,Name FROM t".
            buffer = buffer + " FROM " + tabel;
            return buffer;
        }

		/// <summary>
		/// Starts with the id column as a VARCHAR key, adds one typed column for each remaining
		/// field plus optional MySQL-family indexes, then closes with an optional PRIMARY KEY on
		/// the id column.
		/// </summary>
		public string GetCreateQuery(string tabel, string IdIdentifier, bool makePrimaryKey = true)
        {
			string buffer = "";
			switch (dataBaseType)
			{
				// The MySQL case puts an existence check on sysobjects in front of CREATE TABLE,
				// so the table is only created when no user table with that name is found.
				case DataBaseType.MySQL:
				buffer = "if not exists (select * from sysobjects where name = '" + tabel + 
						"' and xtype = 'U')" +
						"CREATE TABLE " + tabel + " ( " + IdIdentifier  + " VARCHAR(32) ";
					break;
				case DataBaseType.Access:
					// Access gets no existence guard and a wider id column, VARCHAR(50) instead of
					// VARCHAR(32).
					buffer = "CREATE TABLE " + tabel + " ( " + IdIdentifier + " VARCHAR(50) ";
					break;
				default:
					buffer = "CREATE TABLE IF NOT EXISTS " + tabel + " ( " + IdIdentifier + " VARCHAR(32) ";
				break;
			}

            foreach(BField mf in fieldList)
            {
                // The id field is skipped because its column was already declared with the opening
                // text.
                if(mf.Name.ToUpper() != IdIdentifier.ToUpper())
				{
					if (dataBaseType == DataBaseType.Access && (checkReservedWord (mf.Name) || mf.UseDisplayName)) 
					{
						if (mf.UseDisplayName)
							buffer = buffer + ",[" + mf.DisplayName + "]";
						else
							buffer = buffer + ",[" + mf.Name + "]";
					}
					else if (dataBaseType == DataBaseType.MySQLClient) 
					{
						if (mf.UseDisplayName)
							buffer = buffer + ",`" + mf.DisplayName + "`";
						else
							buffer = buffer + ",`" + mf.Name + "`";
					}
					else if(mf.UseDisplayName)
						buffer = buffer + "," + mf.DisplayName;
					else
                    	buffer = buffer + "," + mf.Name;
                    // The else above has no braces, so this switch follows every non-id column,
                    // whether it was bracketed, backticked or left bare.
                    switch(mf.FieldType)
                    {
                        case Fieldtype.Text:
							switch(dataBaseType)
							{
								case DataBaseType.MySQL:
								case DataBaseType.EmbeddedMySQL:
								case DataBaseType.MySQLClient:
									buffer = buffer + " text ";
									break;
								case DataBaseType.Access:
									buffer = buffer + " MEMO ";
									break;
								default:
									// The length is picked in order FieldLength, then
									// Displaylength, then 255. For example, FieldLength 0 with
									// Displaylength 20 gives " VARCHAR(20) ".
									if (mf.FieldLength > 0)
										buffer = buffer + " VARCHAR(" + mf.FieldLength.ToString() + ") ";
									else if (mf.Displaylength > 0)
										buffer = buffer + " VARCHAR(" + mf.Displaylength.ToString() + ") ";
									else
										buffer = buffer + " VARCHAR(255) ";
                                break;
							}
                        break;
                        case Fieldtype.Integer:
                            buffer = buffer + " INT ";
                        break;
                        case Fieldtype.Varchar:
						if (mf.FieldLength > 0)
							buffer = buffer + " VARCHAR(" + mf.FieldLength.ToString() + ") ";
						else if (mf.Displaylength > 0)
							buffer = buffer + " VARCHAR(" + mf.Displaylength.ToString() + ") ";
						else
							buffer = buffer + " VARCHAR(255) ";
                        break;
                        case Fieldtype.Double:
                            buffer = buffer + " VARCHAR(20) ";
                        break;
                        case Fieldtype.Color:
                            buffer = buffer + " VARCHAR(7) ";
                        break;
                        case Fieldtype.Id:
                            buffer = buffer + " VARCHAR(32) ";
                        break;
                        // Database types not listed here append no type text for a Bool column.
                        case Fieldtype.Bool:
							switch (dataBaseType)
							{
							case DataBaseType.MySQL:
							case DataBaseType.EmbeddedMySQL:
							case DataBaseType.MySQLClient:
							case DataBaseType.MSSQL:
							case DataBaseType.Sqlite:
								buffer = buffer + " VARCHAR(1) ";
								break;
							case DataBaseType.Access:
								buffer = buffer + " BIT ";
								break;
							}
                        break;
                        case Fieldtype.DateTime:
							buffer = buffer + " VARCHAR(25) ";
                        break;

				case Fieldtype.HexByte:
							buffer = buffer + " VARCHAR(2) ";
						break;

				case Fieldtype.HexInt:
							buffer = buffer + " VARCHAR(8) ";
						break;
				case Fieldtype.Enumerable:
							buffer = buffer + " int ";
						break;
				case Fieldtype.Float:
						buffer = buffer + " SINGLE ";
						break;
				case Fieldtype.Short:
						buffer = buffer + " SHORT ";
						break;
				case Fieldtype.Byte:
						buffer = buffer + " BYTE ";
						break;

				case Fieldtype.Memo:
						buffer = buffer + " MEMO ";
						break;
                    }
                }
				// This check sits outside the non-id test, so an id field with HasIndex also gets
				// an index. It always uses Name. A Text column is indexed with a prefix of
				// Displaylength characters, for example ", index(DeltaTime(25)) ".
				if (mf.HasIndex)
				{
					switch (dataBaseType)
					{
						case DataBaseType.MySQL:
						case DataBaseType.EmbeddedMySQL:
						case DataBaseType.MySQLClient:
						{
							if (mf.FieldType == Fieldtype.Text)
								buffer = buffer + ", index(" + mf.Name + "(" + mf.Displaylength.ToString() + ")) ";
							else
								buffer = buffer + ", index(" + mf.Name + ") ";
						}
						break;

						case DataBaseType.MSSQL:
						case DataBaseType.Access:
						default:
						break;
                    }
                }
            }
            if (buffer.EndsWith(","))
                buffer = buffer.Remove(buffer.Length - 1, 1);
            // Example with the default database type, id "ID" and one Varchar field "Name" with
            // Displaylength 20: "CREATE TABLE IF NOT EXISTS t ( ID VARCHAR(32) ,Name VARCHAR(20) ,
            // PRIMARY KEY (ID))".
            if (makePrimaryKey)
                buffer = buffer + ", PRIMARY KEY (" + IdIdentifier + "))";
            else
                buffer = buffer + ")";

            return buffer;
        }

        /// <summary>
        /// a method to update a record in the database with the new values (all are integer)
        /// </summary>
        public string GetIntUpdateQuery(string tabel, string IdIdentifier, string IdValue, string Id)
        {
            // Sets the id column to IdValue, then writes every other field as Name=Value with the
            // value exactly as stored. There is no quoting, no bracketing and no handling for
            // empty values.
            string buffer = "UPDATE " + tabel + " SET ";
            buffer = buffer + IdIdentifier + "=" + IdValue + ",";
            foreach (BField mf in fieldList)
            {
                if (mf.Name.ToUpper() != IdIdentifier.ToUpper())
                {
					buffer = buffer + mf.Name + "=" + mf.Value + ",";
                }
            }
            if (buffer.EndsWith(","))
                buffer = buffer.Remove(buffer.Length - 1, 1);
            // The row is selected by the intid column, not by the IdIdentifier column that was
            // just assigned.
            buffer = buffer + " WHERE intid =" + Id;
			// For MySQL and Access, every double quote in the finished statement becomes a single
			// quote, including quotes inside values.
			if (dataBaseType == DataBaseType.MySQL || dataBaseType == DataBaseType.Access)
				buffer = buffer.Replace("\"", "'");
            return buffer;
        }

        //to update the fields with values in different modes
        public string GetUpdateQuery(string tabel, IdBase id)
        {
            // Writes one assignment for each non-id field, quoted the same way as in the other
            // builders, and takes the WHERE clause from the IdBase.
            string buffer = "UPDATE " + tabel + " SET ";
            foreach(BField mf in fieldList)
            {
                if (mf.Name.ToUpper() != id.IdIdentifier.ToUpper())
                {
					if (dataBaseType == DataBaseType.Access && (checkReservedWord (mf.Name) || mf.UseDisplayName)) 
					{
						if (mf.UseDisplayName)
							buffer = buffer + "[" + mf.DisplayName + "]";
						else
							buffer = buffer + "[" + mf.Name + "]";
					}
					else if (dataBaseType == DataBaseType.MySQLClient || dataBaseType == DataBaseType.EmbeddedMySQL) 
					{
						if (mf.UseDisplayName)
							buffer = buffer + "`" + mf.DisplayName + "`";
						else
							buffer = buffer + "`" + mf.Name + "`";
					}
					else if (mf.UseDisplayName)
						buffer += mf.DisplayName;
					else
						buffer += mf.Name;
					// An empty or null value becomes "" so the column is set to an empty string
					// instead of being left with nothing after the equals sign.
					if(string.IsNullOrEmpty(mf.Value))
						buffer = buffer + "=" + string.Format("\"{0}\"" , "") + ",";
					else
						buffer = buffer + "=" + this.convertSqlite(mf.Value) + ",";
                }
            }
            if (buffer.EndsWith(","))
                buffer = buffer.Remove(buffer.Length - 1, 1);
            // SQLWherePart is called with an empty string and its text is appended after a single
            // space.
            buffer = buffer + " " + id.SQLWherePart("");
			if (dataBaseType == DataBaseType.MySQL || dataBaseType == DataBaseType.Access)
				buffer = buffer.Replace("\"", "'");
			return buffer;
        }

        /// <summary>
        /// If the value contains any double quote, every quote is stripped and the result is
        /// wrapped in exactly one pair: ab"c becomes "abc". A value with no quotes, such as 42,
        /// passes through unchanged.
        /// </summary>
        private string convertSqlite(string LiteString)
        {
            if(LiteString.Contains("\""))
            {
                LiteString = LiteString.Replace("\"", "");
                LiteString = string.Format("\"{0}\"", LiteString);
            }
            return LiteString;
        }

		public string GetInsertQuery(string tabel, string IdIdentifier, string IdValue, bool MSSql = false)
        {
			// The column list and the value list are built side by side in one loop, so the nth
			// column always lines up with the nth value. IdValue comes first to match
			// IdIdentifier.
			string buffer = "INSERT INTO "+ tabel + " ( " + IdIdentifier;
			string valueString = "";
            foreach(BField mf in fieldList)
            {
				if (mf.Name.ToUpper() != IdIdentifier.ToUpper())
				{
					if (dataBaseType == DataBaseType.Access && (checkReservedWord (mf.Name) || mf.UseDisplayName)) 
					{
						if (mf.UseDisplayName)
						buffer = buffer + ", [" + mf.DisplayName + "]";
						else
						buffer = buffer + ", [" + mf.Name + "]";
					}
					else if (dataBaseType == DataBaseType.MySQLClient || dataBaseType == DataBaseType.EmbeddedMySQL) 
					{
						if (mf.UseDisplayName)
							buffer = buffer + ",`" + mf.DisplayName + "`";
						else
							buffer = buffer + ",`" + mf.Name + "`";
					}
					else if (mf.UseDisplayName)
						buffer = buffer + "," + mf.DisplayName;
					else
						buffer = buffer + "," + mf.Name;
					// An empty value is written as "" so the value count still matches the column
					// count.
					if (string.IsNullOrEmpty(mf.Value))
						valueString += ",\"\"";
					else
						valueString =  valueString + "," + mf.Value;
				}
			}
			// Example: id "ID", IdValue 7 and field Name with value "x" give: INSERT INTO t (
			// ID,Name) VALUES (7,"x"). With MSSql set, the quotes become single quotes.
			buffer = buffer + ") VALUES (" + IdValue + valueString + ")";
			if (MSSql) 
				buffer = buffer.Replace ("\"", "'");
            return buffer;
        }

        /// <summary>
        /// Indexes _FieldList directly without sorting, so the index meaning depends on whether
        /// fieldList has been read. An out-of-range index throws.
        /// </summary>
        private BField GetMyFieldByIndex(int index)
        {
			return _FieldList[index];
        }

		/// <summary>
		/// The match ignores case. Find returns null when no field has that name.
		/// </summary>
		public BField getFieldByName(string FieldName)
        {
            return _FieldList.Find(mf => mf.Name.ToUpper() == FieldName.ToUpper());
        }
        public BField getFieldByPropName(string FieldName)
        {
            return _FieldList.Find(mf => mf.PropertyName.ToUpper() == FieldName.ToUpper());
        }


		public BField getFieldByIndex(int p)
        {
			return GetMyFieldByIndex (p);
        }

		/// <summary>
		/// Returns the fields marked Report, in the current stored order.
		/// </summary>
		public List<BField> ReportList()
		{
			return _FieldList.FindAll (veld => (veld.Report == true));
		}

		/// <summary>
		/// Leaves out Id-typed fields, which keeps out link columns such as the run id that
		/// DMCanMess marks as Id.
		/// </summary>
		public List<BField> EditList()
		{
			return _FieldList.FindAll (veld => (veld.FieldType != Fieldtype.Id));
		}
		public BField getLastField() 
		{
			return getMyLastField();
		}

		/// <summary>
		/// Reads index Count-1, so on an empty list this reads index -1 and throws.
		/// </summary>
		private BField getMyLastField() 
		{
			return GetMyFieldByIndex(FieldListCount-1);
		}

	}
}
