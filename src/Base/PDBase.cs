/*
 * A stored business record with an IdBase key, a data manager that loads, saves, transfers and
 * deletes it, and links to a master and to several detail lists. Setting DmObject copies the
 * database type to the key so its quoting matches the engine, then calls the SetDmObject hook.
 * Subclasses fill the detail lists in the Create...List methods and find the master in GetMaster.
 * MakeNewDetail and MakeNewSubDetail create child records on the same database and link them back
 * through Master. Save raises SaveItem, which a PDBList forwards as SaveSelectedItem.
 */
using System;
using System.Linq;
using Base;
using XmlSerialiser;
using System.Xml.Serialization;

namespace Base
{
    public class PDBase
    {
        /// <summary>
        /// Column that links a detail record to its master record.
        /// </summary>
        public const string CST_dbIdMaster = "IdMaster";

        /// <summary>
        /// Cleared by Save; Transfer leaves it as it is.
        /// </summary>
        [XmlIgnore ]
        private Boolean  changed;
        
        private DMBase dmObject;
        [XmlIgnore]
        public System.Type DatamanagerType = typeof(DMBase);

        [XmlIgnore]
        public System.Type DataListType = typeof(PDBList);

        private string showField ;

        /// <summary>
        /// Created in the constructor with an empty value, so it is not null unless replaced.
        /// </summary>
        public IdBase Id;

        public Boolean Changed { get { return changed; } set { changed = value; } }

        [XmlIgnore]
        public DMBase DmObject
        {
            get
            {
                return dmObject;
            }
            // The key's database type is set before SetDmObject runs, so an override sees the
            // right quoting. A null value, or a manager with no Dbase, leaves the type unchanged.
            set
            {
                dmObject = value;
                if (Id != null && dmObject != null && dmObject.Dbase != null)
                    Id.dbaseType = dmObject.Dbase.dataBaseType;
                SetDmObject();
            }
        }

        public virtual void SetDmObject()
        {
            return ;
        }

        public string ShowField {
            get{ return showField;}
            set{showField = value;}
        }

        /// <summary>
        /// Set to the creation time by MakeNewSubDetail; PDBList compares only its date.
        /// </summary>
        public DateTime BaseTimestamp{get ;set ;}
        private Boolean saved;
        public Boolean Saved{ get{ return saved;} set{saved =value;} }

        private Boolean rootObject;
        public Boolean RootObject {get{return rootObject ;} set{rootObject =value ;}}

        public string CurrentTreeNodeText { get ;set ;}
        private  String _info = "";

        private int treeLevel ;
        public int TreeLevel {get{return treeLevel ;} set{treeLevel = value ;}}

        private string remark;
        public string Remark {get{return remark;} set{remark = value ;}}

        public String info { get{return _info ;} set{_info = value ;} }
        

        private int tableIndex;
        public int TableIndex {get {return tableIndex; } set { tableIndex = value;} }

        /// <summary>
        /// Upper-case copy of info, used by the PDBList info searches.
        /// </summary>
        public String UpperInfo { get { return _info.ToUpper(); } }

        private String _infoDisplay = "Info";
        public String infoDisplay { get { return _infoDisplay; } set { _infoDisplay = value; } }

        protected  PDBList detailList;
        [XmlIgnore]
        public PDBList DetailList {get{return detailList;} set{detailList = value ;}}

        protected PDBList detail1stList;
        [XmlIgnore]
        public PDBList Detail1stList { get { return detail1stList; } set { detail1stList = value; } }
        protected PDBList detail2ndList;
        [XmlIgnore]
        public PDBList Detail2ndList { get { return detail2ndList; } set { detail2ndList = value; } }
        protected PDBList detail3thList;
        [XmlIgnore]
        public PDBList Detail3thList { get { return detail3thList; } set { detail3thList = value; } }
        protected PDBList workList;
        public  PDBList WorkList { get{ return workList ;} }
        protected PDBList detailSubList;
        public PDBList DetailSubList { get { return detailSubList; } }

        // The function DeleteDetailList can be called from this object or by the detaillist object
        
        public Boolean DeleteDetailList()
        {

            // Returns true only when the list exists and its manager removes the rows; the
            // in-memory list is then cleared as well.
            if (detailList != null)

                if (detailList.DeleteDetailList (this))

                {
                    detailList.ClearList ();
                    return true ;

                }
                else 

                    return false ;
            
                return false ;
        }

        /// <summary>
        /// Same rule as DeleteDetailList, applied to the first extra detail list.
        /// </summary>
        public Boolean Delete1stDetailList()
        {
            if (detail1stList != null)

                if (detail1stList.DeleteDetailList(this))
                {
                    detail1stList.ClearList();
                    return true;

                }
                else

                    return false;

            return false;
        }

        public Boolean Delete2ndDetailList()
        {
            if (detail2ndList != null)

                if (detail2ndList.DeleteDetailList(this))
                {
                    detail2ndList.ClearList();
                    return true;

                }
                else

                    return false;

            return false;
        }

        public Boolean Delete3thDetailList()
        {
            if (detail3thList != null)

                if (detail3thList.DeleteDetailList(this))
                {
                    detail3thList.ClearList();
                    return true;

                }
                else

                    return false;

            return false;
        }

        public virtual void CheckAfterCloneFields()
        {

        }

        private PDBase detail;
        private PDBase saveDetail;

        /// <summary>
        /// With New false and a cached master, returns that master. Otherwise GetMaster is asked
        /// whenever IDMaster is not "", which includes a null IDMaster; with IDMaster "" the cached
        /// value, possibly null, is returned. Master always passes New as false.
        /// </summary>
        PDBase getMaster(Boolean New = false)
        {
            if (New == true || master == null)
            {
                if (IDMaster != "")
                    return GetMaster();
            }
            else
                return master;


            return master;
        }

        /// <summary>
        /// The default returns the cached master; overrides can load it from IDMaster.
        /// </summary>
        protected virtual PDBase GetMaster()
        {
            return master;
        }

        public virtual void CreateWorkList()
        {

        }

        public virtual void CreateDetailList()
        {

        }

        public virtual void Create1stDetailList()
        {

        }

        public virtual void Create2ndDetailList()
        {

        }

        public virtual void Create3thDetailList()
        {

        }

        public virtual void CreateDetailSubList(int level, bool filterDate = false)
        {

        }


        /// <summary>
        /// Stores the result in Detail, so a failed search sets Detail to null; with no detail list
        /// the current Detail is returned unchanged.
        /// </summary>
        public PDBase SeekDetailByFieldValue(string field, string value)
        {
            if (detailList != null)
                detail = detailList.FindObjectByFieldValue(field, value);
            return detail;
        }

        public PDBase Seek1stDetailByFieldValue(string field, string value)
        {
            if (detail1stList != null)
                detail = detail1stList.FindObjectByFieldValue(field, value);
            return detail;
        }

        public PDBase Seek2ndDetailByFieldValue(string field, string value)
        {
            if (detail2ndList != null)
                detail = detail2ndList.FindObjectByFieldValue(field, value);
            return detail;
        }

        public PDBase Seek3thDetailByFieldValue(string field, string value)
        {
            if (detail3thList != null)
                detail = detail3thList.FindObjectByFieldValue(field, value);
            return detail;
        }

        protected PDBase master = null ;
        public string IDMaster { get ;set ;}
        public PDBase Master
        {

            get
            {
                return getMaster();
            }
            set
            {
                setMaster(value);
            }

        }
        /// <summary>
        /// addToMaster runs after the field is set, so an override can read master.
        /// </summary>
        private void setMaster(PDBase value)
        {
            master = value;
            addToMaster();
        }




        /// <summary>
        /// Goes through the DmObject setter, so the key type and the SetDmObject hook are applied.
        /// </summary>
        private void CreateDmObject(Type dmtype, DataBase dbase)
        {
            DmObject = FactoryClass.ConstructDmBase(dmtype, dbase);
            
        }

        protected virtual void addToMaster()
        {
            
        }

        /// <summary>
        /// The new record gets its own manager of DMtype on this record's database; the result is
        /// null when this record has no manager.
        /// </summary>
        protected PDBase CreatePdObject(Type PDtype, Type DMtype)
        {
            if (DmObject != null)
            {

                PDBase item;
                item = FactoryClass.ConstructPdBase(PDtype);
                item.CreateDmObject(DMtype, DmObject.Dbase);
                return item;
            }
            return null;
        }

        /// <summary>
        /// The new record becomes Detail and gets this record as Master, but it is not added to any
        /// list; NewDetail does that for the work list.
        /// </summary>
        protected PDBase MakeNewDetail(Type PDtype, Type DMtype)
        {
            if (DmObject != null)
            {
                detail = CreatePdObject(PDtype, DMtype);
                if (detail != null)
                    detail.Master = this;
                return detail;
            }
            return null;
        }

        private PDBase subdetail ;
        /// <summary>
        /// Like MakeNewDetail, but stores the record in SubDetail with the given tree level and the
        /// current time.
        /// </summary>
        protected PDBase MakeNewSubDetail(Type PDtype, Type DMtype, int level)
        {
            if (DmObject != null)
            {
                subdetail = CreatePdObject(PDtype, DMtype);
                if (subdetail != null)
                {
                    subdetail.TreeLevel = level;
                    subdetail.BaseTimestamp = DateTime.Now;
                    subdetail.Master = this;

                }
                return subdetail;
            }
            return null;
        }

		public PDBase Detail { 
			get { return detail ; }
			set { detail = value ; }
		}
		public PDBase SubDetail {
			get { return subdetail; }
			set { subdetail = value; }
			}


        /// <summary>
        /// Adds the current Detail, which may be null, to the work list when there is one.
        /// </summary>
        public virtual PDBase NewDetail()
        {
            if (workList != null)
                workList.Add(detail );
            return detail;
        }

        /// <summary>
        /// One slot only: a second call overwrites the first.
        /// </summary>
        public void StoreDetail()
        {
            saveDetail = detail; 
        }

        public void ReStoreDetail()
        {
            detail = saveDetail;
        }

        public void SaveDetail()
        {
            if (detail != null && detail.DmObject != null)
                detail.Save ();
        }

        public virtual PDBase NewSubDetail(int level)
        {
            return subdetail;
        }





        /// <summary>
        /// Returns false without a manager; otherwise it has the manager copy this record's values
        /// into its fields.
        /// </summary>
        public bool populate()
        {

             if (DmObject == null)  return false;
             DmObject.PopulateFields(this);
             return true;
           
        }

 
        /// <summary>
        /// Reads the record and then fills this object from it; a root object is then set to tree
        /// level 0.
        /// </summary>
        public virtual void load()
        {

         if (DmObject == null) throw new Exception(GetType().Name + ".Load: no DMObject assigned!");
         if (Id.Id == "") throw new Exception(GetType().Name + ".Load: attempt to load null object ID!");
         DmObject.LoadObject(this);
         DmObject.PopulateObject(this);
         if (RootObject == true)
             treeLevel = 0;
         
        }

        /// <summary>
        /// Like Save, but goes through TransferObject; it sets Saved and leaves Changed and
        /// SaveItem alone. Its error messages say ".Save".
        /// </summary>
        public void Transfer()
        {
            if (RootObject == true)
                treeLevel = 0;
            if (DmObject == null) throw new Exception(GetType().Name + ".Save: no DMObject assigned!");
            if (DmObject.TransferObject(this) == false) throw new Exception(GetType().Name + ".Save: failed!");
            saved = true;
        }

        public event EventHandler SaveItem;

        
        protected void OnSaveItem(object Item, EventArgs e)
        { if (SaveItem != null) SaveItem(Item, e); }

        /// <summary>
        /// True when any handler is attached to SaveItem.
        /// </summary>
        public Boolean SaveHandlerExists()
        {
            return SaveItem != null && ( SaveItem.GetInvocationList().Length != 0); 
        }

        /// <summary>
        /// The flags are set only after SaveObject succeeds, and SaveItem is raised last, so
        /// handlers see Saved true and Changed false. Clearing Id.IsNull makes nullid report false
        /// for a non-unique key.
        /// </summary>
        public virtual void Save()
        {
            
            if (RootObject == true)
                treeLevel = 0;
            if (DmObject == null) throw new Exception(GetType().Name + ".Save: no DMObject assigned!");
            if (DmObject.SaveObject(this) == false) throw new Exception(GetType().Name + ".Save: failed!");
            saved = true;
            changed = false ;
            Id.IsNull = false;
            OnSaveItem(this,EventArgs.Empty);
            
        }

        public void SaveGuid()
        {
            if (DmObject == null) throw new Exception(GetType().Name + ".Save: no DMObject assigned!");
            throw new Exception(GetType().Name + ".Save: failed!");
        }

        public virtual void Delete()
        {
            if (DmObject == null) throw new Exception(GetType().Name + ".Delete: no DMObject assigned!");
            DmObject.DeleteObject(this);
        }


        public void Create()
        {
            if (DmObject == null) throw new Exception(GetType().Name + ".Create: no DMObject assigned!");
            DmObject.CreateDataObject(this);
        }
        /// <summary>
        /// The parameterless constructor that XmlSerializer needs; it keeps the primary key.
        /// </summary>
        public PDBase() : this(true)
        {
        }

        /// <summary>
        /// Setting Id to "" goes through the Id setter; the identifier list is still empty, so only
        /// the bare value changes.
        /// </summary>
        public PDBase(bool hasPrimaryKey = true)
        {
            Id = new IdBase();
            Id.Id = "";
            Id.HasPrimaryKey = hasPrimaryKey;

        }
        
    }
}
