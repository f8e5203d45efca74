/*
 * Maps an object of type PDBase onto one database table and reads and writes it through a single
 * DMDQuery obtained from the DataBase given to the constructor. Derived classes implement
 * PopulateFields and PopulateObject to move values between the object and the query's field list.
 * The helpers PopulateSimpleFields and PopulateSimpleObject do that move by reflection, creating
 * fields on demand through GetField. Saving first calls PopulateFields and then asks the query for
 * an insert or an update. Loading runs a SELECT and then walks the rows with nextObject, so every
 * call shares, and replaces, the query's SQL text and current row. When readOnly is set, the write
 * operations report success without touching the database.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Base
{
public abstract class DMBase
{		
	protected string language="GB";
	protected bool readOnly=false;
	/// <summary>
	/// Set only by the constructors from the DataBase. It stays null when no database is given, and
	/// then the query-based methods return false, null or an empty string.
	/// </summary>
	private DMDQuery query=null;
	private DataBase database=null;
	private Logging.Log log=new Logging.Log("");
	/// <summary>
	/// When a constructor sets this type, the type's Name becomes Tablename.
	/// </summary>
	public System.Type PDObject = null;
	public System.Type PDLijst = null;

    public abstract void PopulateFields(PDBase pdObject);
	public abstract void PopulateObject(PDBase pdObject);
	public abstract bool DeleteFromAllTables(PDBase ObjectToDelete);

	public DataBase Dbase {
		get {return database; }
		set {database = value; }
	}

	public DMDQuery Query {
		get {return query; }
	}
	
	public string Tablename
	{
		get;
		set;
	}
	
	public bool ReadOnly {
		get {return readOnly;}
		set {readOnly = value;}
	}
	
	public string Language {
		get {return this.language;}
		set {language = value;}
	}

    #region contructors
    public DMBase() { }
    /// <summary>
    /// With a type and lijst false, all rows are selected at once. With lijst true, makeList runs
    /// instead. Without a type, Tablename is left unset here, so init, which does nothing in the
    /// base, is where a derived class can set it.
    /// </summary>
    public DMBase(DataBase dbase, bool lijst = false, System.Type t = null, PDBase pdb = null)
    {
        if (dbase != null)
        {
            this.database = dbase;
            this.query = dbase.GetNewQuery();
        }

        if (t != null)
        {
            PDObject = t;
            this.Tablename = PDObject.Name;
            if (!lijst)
            {
                // where 1=1 is always true, so every row of the table is selected.
                this.ExecuteSql("Select * from " + Tablename + " where 1=1");
            }
        }
        else
        {
            init();
        }

        if (lijst)
        {
            makeList(pdb);
        }
    }

    /// <summary>
    /// Sets up the query and the table name like the other constructor but runs no SQL; init is
    /// called only when no type is given.
    /// </summary>
    public DMBase(DataBase dbase, bool lijst, System.Type t, PDBList pdl, int IndexField = 0)
    {
        if (dbase != null)
        {
            this.database = dbase;
            this.query = dbase.GetNewQuery();
        }

        if (t != null)
        {
            PDObject = t;
            this.Tablename = PDObject.Name;
        }
        else
        {
            init();
        }
    }
    #endregion contructors
    
    #region virtuals
    /// <summary>
    /// Selects every row only when no object is given; when an object is given, the base does
    /// nothing.
    /// </summary>
    protected virtual void makeList(PDBase pdb = null)
    {
        if (pdb == null)
        {
            this.ExecuteSql("Select * from " + Tablename);
        }
    }

    protected virtual void init() { }
    #endregion virtuals

    #region string-escape
    /// <summary>
    /// Adds a backslash before quotes, double quotes, percent and underscore, and turns NUL,
    /// backspace, newline, return, tab and Ctrl-Z into backslash-letter forms. For example,
    /// O'Neil_1 becomes O\'Neil\_1. A null input gives an empty string.
    /// </summary>
    private static string MySQLEscape(string str)
	{
		if( str!=null ) {
			return Regex.Replace(str,
			                     @"[\x00'""\b\n\r\t\cZ\%_]",
			                     delegate(Match match)
			                     {
			                     	string v = match.Value;
			                     	switch (v)
			                     	{
			                     		case "\x00":         return "\\0";
			                     		case "\b":          return "\\b";
			                     		case "\n":          return "\\n";
			                     		case "\r":          return "\\r";
			                     		case "\t":          return "\\t";
			                     		case "\u001A":      return "\\Z";
			                     		default:            return "\\" + v;
			                     	}
			                     });
		}
		return "";
	}
	#endregion string-escape
 
	/// <summary>
	/// Finds a field by name in the query's field list. When the name is absent, it appends a new
	/// field of that name, mapped to a property of the same name, with the given type and length
	/// (-1 by default), so later calls can find it. Returns null when there is no query.
	/// </summary>
	public BField GetField(string name,Fieldtype type = Fieldtype.Text,int lengte = -1)
	{
		if (query != null){
			BField fld = query.fieldlist.getFieldByName(name);
			if (fld == null){
				// The lists read their fields as Field, as the database's results make them.
				fld = new Field();
				fld.dataBaseType = query.fieldlist.dataBaseType;
				fld.Name = name;
				fld.PropertyName = name;
				fld.FieldType = type;
				fld.FieldLength = lengte;
				query.fieldlist.fieldList.Add(fld);
			}
			return fld;
		}
		return null;
	}
    #region querys
    public bool ExecuteSql(string SQL)
    {
        if (query != null){
            this.query.sqlText = SQL ;
            // Only the first six characters decide the path: text starting with SELECT in any case
            // opens a result set, and anything else runs as a command. SQL shorter than six
            // characters throws here.
            if (SQL.Substring(0, 6).ToUpper() == "SELECT")
            {
                return query.Open();
            }
            else
            {
                return query.ExecSql(SQL);
            }
        } 
        return false;
    }
    #endregion querys

    #region database-actions
    public bool LoadObject(PDBase ObjectToLoad)
	{
		// The where clause comes from the object's Id. This only selects the row; nextObject
		// copies it into the object.
		return ExecuteSql("SELECT * FROM " + Tablename + " " + ObjectToLoad.Id.SQLWherePart(""));
	}
 
 	public string GetSelectQuery(PDBase Pdb)
	{
		string sql = "";
 		// Every link in the chain must be present, otherwise an empty string is returned.
 		if (query != null && query.fieldlist != null && Pdb != null && Pdb.Id != null){
			sql = this.query.fieldlist.GetSelectQuery(Tablename,Pdb.Id.IdIdentifier);
		}
		return sql;
	}
	
	/// <summary>
	/// The fields are filled from the object before the create query runs; unlike TransferObject
	/// and SaveObject, readOnly is not checked here.
	/// </summary>
	public bool CreateDataObject(PDBase ObjectToSave)
	{
		bool result = false;
		if (query != null) {
			this.PopulateFields(ObjectToSave);
			result = query.ExeCreateQuery(Tablename,ObjectToSave.Id);
		}
		return result;
	}

	/// <summary>
	/// Always inserts, whether or not the object already has an Id. In read-only mode the fields
	/// are still populated, but success is reported without writing.
	/// </summary>
	public bool TransferObject(PDBase ObjectToSave)
	{
		bool result = false;
		if (query != null) {
			this.PopulateFields(ObjectToSave);
			if (readOnly){
				result = true;
			}else{
				result = query.ExeInsertQuery(Tablename,ObjectToSave.Id);
			}
		}
		return result;
	}

	public bool SaveObject(PDBase ObjectToSave)
	{
		bool allesOk = false;
		if (this.query != null) {
			this.PopulateFields(ObjectToSave);
			if( readOnly){
				 allesOk = true;
			}else{
			// An object without an Id is inserted; one that has an Id is updated.
			if (ObjectToSave.Id.nullid())
			{
				// A UniqueId object gets a fresh id from SetId. A composite key instead takes each
				// part from the original value of the matching field in the current row, and the
				// part named IdIdentifier also becomes the main Id.
				if (ObjectToSave.Id.UniqueId)
				{
					ObjectToSave.Id.SetId();
				}
				else
				{
					foreach (DbaseIdentifier ids in ObjectToSave.Id.IdList)
					{
						BField fld = this.query.FieldByName(ids.IdName);
						if (fld != null && fld.OrgValue != null)
						{
							if (ids.IdName == ObjectToSave.Id.IdIdentifier)
                            {
                                ObjectToSave.Id.Id = fld.OrgValue;
							}
							ids.IdValue = fld.OrgValue;
                        }
					}
				}
				allesOk = query.ExeInsertQuery(Tablename,ObjectToSave.Id);
			}
			else{
				allesOk = query.ExeUpdateQuery(Tablename,ObjectToSave.Id);
				// For Access, the update result is ignored and treated as success.
				if (Dbase.dataBaseType == DataBaseType.Access){
					allesOk = true;
				}
			}
			}
		}
			
		return allesOk; 
	}
		
	/// <summary>
	/// Replaces any earlier Id with a new GUID written as 32 hex digits without hyphens, then runs
	/// the update; readOnly is not consulted.
	/// </summary>
	public bool SaveIntObject(PDBase ObjectToSave)
	{
		bool allesOk = false;
		if (this.query != null) {
			Guid guidje = Guid.NewGuid();
			ObjectToSave.Id.Id = guidje.ToString("N");
			allesOk = query.ExeIntUpdateQuery(Tablename,ObjectToSave.Id);
		}
		return allesOk; 
	}

	public bool DropTable()
	{
		bool returnValue = false;
		if (readOnly){
			returnValue = true;
		}
		else
		{
			// Sent through ExecuteSql as a command, because the text does not start with SELECT.
			returnValue = ExecuteSql("Drop TABLE IF EXISTS " + Tablename);
		}
		return returnValue;
	}

	public bool DeleteObject(PDBase ObjectToDelete)
	{
		bool returnValue = false;
		if (readOnly) {
			returnValue = true;
		}
		else{
			// Related rows are removed first through the derived DeleteFromAllTables. Its result
			// and any exception are discarded, so the object's own row is deleted regardless.
			try 
			{
				DeleteFromAllTables(ObjectToDelete);
			}
			catch
			{
			}
 			returnValue = ExecuteSql("Delete FROM " + Tablename + " " + ObjectToDelete.Id.SQLWherePart(""));
		}
		return returnValue;
	}

	public bool DeleteDetailList(PDBase MasterObject)
	{
		bool returnValue = false;
		if (readOnly){
			returnValue = true;
		}
		else{
			// Deletes every row whose IdMaster column equals the master's Id, placed into the SQL
			// as it stands.
			returnValue = ExecuteSql("Delete FROM " + Tablename + " where IdMaster = "+ MasterObject.Id.Id);
		}
		return returnValue;
	}

	public bool DeleteAll()
	{
		bool returnValue = false;
		if (readOnly){
			returnValue = true;
		}
		else{
			returnValue = ExecuteSql("Delete FROM " + Tablename);
		}
		return returnValue;
	}

	/// <summary>
	/// Copies the current row into the object and steps to the next row. Once past the last row it
	/// closes the query and returns false, so call it in a loop after a select such as LoadObject
	/// or makeList.
	/// </summary>
	public bool nextObject(PDBase ObjectToLoad)
	{
		if (query != null){
			 if (this.query.Eof()){
				this.query.Close();
				return false;
			}
			// A UniqueId object takes its Id from the IdIdentifier column. Otherwise every key
			// part is read, and the first part found also becomes strId.
			if (ObjectToLoad.Id.UniqueId)
			{
				BField fld = query.FieldByName(ObjectToLoad.Id.IdIdentifier);
				if (fld != null)ObjectToLoad.Id.Id = fld.Value;
			}
			else
			{
				bool first = true;
				foreach (DbaseIdentifier ids in ObjectToLoad.Id.IdList)
				{
					BField fld = query.FieldByName(ids.IdName);
					if (fld != null)
					{
						ids.IdValue = fld.Value;
						if (first)
						{
							ObjectToLoad.Id.strId = fld.Value;
							first = false;
						}
					}
				}
			}
 
			this.PopulateObject(ObjectToLoad);
			// Advances only after PopulateObject has read the current row's fields.
			this.query.Next();
			return true;
		}
		return false;
	}
	#endregion database-actions
	/// <summary>
	/// Pushes each public property declared directly on T into a field of the same name and sets
	/// that field's type and value; inherited properties are skipped. Only int, double, float,
	/// short, byte, bool and string properties are handled, and doubles and floats are formatted
	/// with numNotation, en-US by default. Bools also get a Yes or No display value, and every
	/// field is flagged for reporting except DeviceID.
	/// </summary>
	protected void PopulateSimpleFields(PDBase obj,System.Type T,string numNotation = "en-US")
	{
		BField fld = null ;
		foreach (System.Reflection.PropertyInfo finfo in T.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
            if (finfo.PropertyType == typeof(int) || finfo.PropertyType == typeof(double) || finfo.PropertyType == typeof(bool) ||
                finfo.PropertyType == typeof(float) || finfo.PropertyType == typeof(string) ||
                finfo.PropertyType == typeof(Int16) ||  finfo.PropertyType == typeof(byte))
			{
				// A missing field is created as Text with no length; its type is set below.
				fld = GetField(finfo.Name,Fieldtype.Text,-1);
                if (finfo.Name == "DeviceID")
                {
                    fld.Report = false;
                }
                else
                {
                    fld.Report = true;
                }
				fld.Displaylength = 30 ;

                if (finfo.PropertyType == typeof(int))
				{
					fld.FieldType = Fieldtype.Integer;
					fld.setIntValue((int)finfo.GetValue(obj, null));
				}
                else if (finfo.PropertyType == typeof(double))
				{
					fld.FieldType = Fieldtype.Double;
					fld.setDoubleValue((double)finfo.GetValue(obj, null),numNotation);
				}
                else if (finfo.PropertyType == typeof(float))
				{
					fld.FieldType = Fieldtype.Float;
					fld.setFloatValue((float)finfo.GetValue(obj, null),numNotation);
				}
                else if (finfo.PropertyType == typeof(Int16))
				{
					fld.FieldType = Fieldtype.Short;
					fld.setShortValue((short)finfo.GetValue(obj, null));
				}
                else if (finfo.PropertyType == typeof(byte))
                {
                    fld.FieldType = Fieldtype.Byte;
                    fld.setByteValue((byte)finfo.GetValue(obj, null));
                }
                else if (finfo.PropertyType == typeof(bool))
				{
					fld.FieldType = Fieldtype.Bool;
					fld.setBoolValue((bool)finfo.GetValue(obj, null));
					if ((bool)finfo.GetValue(obj, null)){fld.DisplayValue = "Yes";}else{fld.DisplayValue = "No";}
				}
                else if (finfo.PropertyType == typeof(string))
				{
					fld.FieldType = Fieldtype.Text;
					fld.setMyStringValue((string)finfo.GetValue(obj, null));
				}
			}
		}
	}
	
	/// <summary>
	/// Reverse of PopulateSimpleFields: for each simple property it reads the same-named field from
	/// the current query row and sets the property, using numNotation for double and float.
	/// </summary>
	protected void PopulateSimpleObject(PDBase obj,System.Type T,string numNotation = "en-US")
	{
		foreach (System.Reflection.PropertyInfo finfo in T.GetProperties(BindingFlags.Instance | BindingFlags.Public| BindingFlags.DeclaredOnly))
		{
            if (finfo.PropertyType == typeof(int) || finfo.PropertyType == typeof(double) || finfo.PropertyType == typeof(bool) ||
                finfo.PropertyType == typeof(float) || finfo.PropertyType == typeof(string) ||
                finfo.PropertyType == typeof(Int16) || finfo.PropertyType == typeof(byte))
			{
 				if (finfo.PropertyType == typeof(int)){
					finfo.SetValue(obj, GetField(finfo.Name).getIntValue(), null);
				}
                else if (finfo.PropertyType == typeof(double)){
					finfo.SetValue(obj, GetField(finfo.Name).getDoubleValue(numNotation), null);
				}
                else if (finfo.PropertyType == typeof(float))
                {
					finfo.SetValue(obj, GetField(finfo.Name).getFloatValue(numNotation), null);
				}
                else if (finfo.PropertyType == typeof(Int16))
                {
					finfo.SetValue(obj, GetField(finfo.Name).getShortValue(), null);
				}
                else if (finfo.PropertyType == typeof(bool))
                {
					finfo.SetValue(obj, GetField(finfo.Name).getBoolValue(), null);
				}
                else if (finfo.PropertyType == typeof(string))
                {
					finfo.SetValue(obj, GetField(finfo.Name).getStringValue(), null);
				}
                else if (finfo.PropertyType == typeof(byte))
                {
                    finfo.SetValue(obj, GetField(finfo.Name).getByteValue(), null);
                }
                else if (finfo.PropertyType == typeof(DateTime))
                {
                    finfo.SetValue(obj, GetField(finfo.Name).getStringValue(), null);
                }
			}
		}
	}
   }
}
