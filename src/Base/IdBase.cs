/*
 * Holds the key of a stored record and turns it into SQL text. A single key lives in _id and is
 * quoted for the engine named in dbaseType. A composite key is a list of named DbaseIdentifier
 * values built by the IdIdentifier setter, and the Id setter copies the key into the entry whose
 * name matches idIdentifier. SQLWherePart chooses between the two: with UniqueId it compares
 * IdIdentifier with the quoted Id, otherwise it joins the entries with AND or picks one entry by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XmlSerialiser;

namespace Base
{
    public class IdBase
    {

        /// <summary>
        /// One-shot flag read by nullid when the key is not unique; nullid clears it on the read
        /// that reports it.
        /// </summary>
        private Boolean isNull = false;
        /// <summary>
        /// Parts of the last comma-separated IdIdentifier value; only that setter writes it.
        /// </summary>
        private string[] ids;
        string _id;
        /// <summary>
        /// Column name of the single key; "ID" until IdIdentifier is assigned.
        /// </summary>
        string idIdentifier = "ID";
        private Boolean uniqueId = true; 

        private Boolean hasPrimaryKey = true;

        /// <summary>
        /// Name/value pairs of a composite key, in the order the names were given; XML
        /// serialisation skips them.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<DbaseIdentifier> IdList = new List<DbaseIdentifier>();
   
        /// <summary>
        /// Chooses the quote character in Id and in the WHERE text; PDBase.DmObject copies the
        /// database's type here.
        /// </summary>
        public DataBaseType dbaseType = DataBaseType.MySQL;

	    public IdBase( ) {}
	    /// <summary>
	    /// The "N" format gives 32 hex digits with no hyphens, the same form SetId uses.
	    /// </summary>
	    public IdBase( Guid id ) { _id = id.ToString("N"); }
	    /// <summary>
	    /// Returns _id wrapped in quotes for SQL: single quotes for MSSQL, double quotes for every
	    /// other type. For _id "abc" that is 'abc' on MSSQL and "abc" on SQLite. Use strId for the
	    /// bare value.
	    /// </summary>
	    public string Id { 
		    get {
			  
			    switch(dbaseType)
			    {  
			    
			    case DataBaseType.MySQL:
				    return  string.Format("\"{0}\"", _id);
			    
                case DataBaseType.MSSQL:
					return string.Format("'{0}'", _id);
                      
			    case DataBaseType.EmbeddedMySQL:
				    return string.Format("\"{0}\"", _id);
                
			    case DataBaseType.SQLite :
				    return string.Format("\"{0}\"", _id);
                
			    default:
				    return string.Format("\"{0}\"", _id);
                
			    }

		    }
		    // Stores the bare value and also writes it into the identifier named by idIdentifier,
		    // if IdList has one, so the composite entry keeps the same value.
		    set
		    {_id = value;

         	DbaseIdentifier idname = FindIdByName(idIdentifier);
            if (idname != null)
                idname.IdValue = _id;
                    
		    } 
	    
	    }

	    /// <summary>
	    /// Does nothing when UniqueId is false, so composite keys keep the values set on their
	    /// identifiers.
	    /// </summary>
	    public void SetId()
	    {
		    if(uniqueId){
		    var guid = Guid.NewGuid();

		    _id =guid.ToString("N");
		    }
	    }

	    /// <summary>
	    /// Bare key with no quotes, and no IdList update on set; PDBList compares ids through it.
	    /// </summary>
	    public string strId { 
		    get {return _id;}
		    set{_id=value;}
	    }

	    public Boolean UniqueId{ get{ return uniqueId;} set{uniqueId = value ;} }


        public Boolean IsNull { get { return isNull; } set { isNull = value; } }
    
	    public Boolean HasPrimaryKey{ get{return hasPrimaryKey ;} set{hasPrimaryKey = value ;} }

        public int IntId{ get ;set ;}
	    public string IdIdentifier { 
		    get { 
		    
				return idIdentifier ; 
		            
		    
		    } 
		    // A comma-separated value such as "A,B" adds one identifier per part, here A then B,
		    // and makes the first part, A, the single-key name; those parts are appended without a
		    // lookup. A plain name is added only if no identifier has it yet. The setter never
		    // removes entries.
		    set 
		    {
                string id = (string)value;
                if (id.Contains<char>(',') )
                {
                    ids = id.Split(',');
                    if (ids.Length > 0)
                    {
                      
                        for (int i = 0; i < ids.Length; i++)
                            IdList.Add(new DbaseIdentifier(ids[i]));

                        idIdentifier = ids[0];
                    }
                        else
                        {
                            idIdentifier = value;
                            IdList.Add(new DbaseIdentifier(idIdentifier));
                        }

                }
                else
                {
                    idIdentifier = value;
                    if( FindIdByName(idIdentifier) == null)
                         IdList.Add(new DbaseIdentifier(idIdentifier));
                } 
		    } 

            
	    }

	    /// <summary>
	    /// With a unique key, reports a null or empty _id. Otherwise it reports the IsNull flag and
	    /// resets it, so a second call returns false until IsNull is set again.
	    /// </summary>
	    public Boolean nullid()
	    {
		    if (uniqueId) {
			return string.IsNullOrEmpty(_id) ;
		    }
		    else
                    if (isNull)
            {
                isNull = false;
			    return true ;
            }
                else 
                    return false;  

	    }

	    /// <summary>
	    /// Builds "Where " plus the key test. A unique key gives e.g. Where ID="abc" on MySQL. With
	    /// no matchField every identifier is tested and joined by " and ", and the trailing " and "
	    /// is cut off by its five characters: A=1, B=2 on MSSQL gives Where A = '1' and B = '2'. A
	    /// matchField names one identifier; if it is missing, or IdList is empty, only "Where "
	    /// comes back.
	    /// </summary>
	    private string createWhereClause(string matchField = "" )
	    {
            string retval = "Where ";
            if(uniqueId)
            	    retval += IdIdentifier + "=" + Id ;
            else if (string.IsNullOrEmpty(matchField))
                {
                     foreach (DbaseIdentifier did in IdList)
                     {
                            retval += did.IdName + " = ";
                            switch (dbaseType)
                            {
                                case DataBaseType.EmbeddedMySQL:
                                    retval += string.Format("\"{0}\"", did.IdValue);
                                    break;
                                case DataBaseType.MSSQL:
                                    retval += string.Format("'{0}'", did.IdValue);
                                    break;
                                case DataBaseType.MySQL:
                                    retval += string.Format("\"{0}\"", did.IdValue);
                                    break;
                                case DataBaseType.SQLite:
                                    retval += string.Format("\"{0}\"", did.IdValue);
                                    break;
                                case DataBaseType.Access:
                                    retval += string.Format("\"{0}\"", did.IdValue);
                                    break;
                                // Database types not listed here append the name and " = " with no
                                // value.
                                default:
                                    break;
                            }
                            retval += " and ";
		            }

                    if (retval.EndsWith(" and "))
                        retval = retval.Remove(retval.Length - 5, 5 );
                }
                else
                {
                 
                    DbaseIdentifier did = FindIdByName(matchField );
                    if (did != null)
                    {
                        retval += did.IdName + " = ";
                            switch (dbaseType)
                            {
                                case DataBaseType.EmbeddedMySQL:
                                    retval += string.Format("\"{0}\"", did.IdValue);
                                    break;
                                case DataBaseType.MSSQL:
                                    retval += string.Format("'{0}'", did.IdValue);
                                    break;
                                case DataBaseType.MySQL:
                                    retval += string.Format("\"{0}\"", did.IdValue);
                                    break;
                                case DataBaseType.SQLite:
                                    retval += string.Format("\"{0}\"", did.IdValue);
                                    break;
                                case DataBaseType.Access:
                                    retval += string.Format("\"{0}\"", did.IdValue);
                                    break;
                                default:
                                    break;
                            }

                    }

                }

                return retval;
            }

	    public String  SQLWherePart(string matchField = "" )
	    {
		    return createWhereClause(matchField);
	    }

        /// <summary>
        /// Exact, case-sensitive name match; returns the first entry or null.
        /// </summary>
        internal DbaseIdentifier FindIdByName(string name)
        {

        return IdList.Find(delegate(DbaseIdentifier di) { return di.IdName == name; });
        }
    } 
}
