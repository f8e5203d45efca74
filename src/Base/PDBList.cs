/*
 * Keeps an in-memory list of PDBase records read through a data manager and works on them as a
 * set. BuildList asks the source manager for records one at a time and gives each one the loader
 * manager, which the list keeps for NewItem, Add and the table-wide deletes. Selecting an item
 * looks it up by id in the list, builds its detail list and raises ChangedSelectedItem; the item's
 * SaveItem event is then forwarded as SaveSelectedItem. Sorting replaces the main list, filtering
 * fills a second list, and SaveAsFile writes the records through makeTextRecord, which each
 * subclass supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;


namespace Base
{
    public abstract class PDBList 
    {
        private ListManipulation listManipulation = new ListManipulation();
        public Boolean IsFiltered { get { return isFiltered; } set { isFiltered = value; } }




        /// <summary>
        /// Result of the last FilterPDBaseList; filtering leaves the main list unchanged.
        /// </summary>
        protected List<PDBase> _pdBFilterList = new List<PDBase>();
        protected List<PDBase> _pdBaseList = new List<PDBase>();
        public List<PDBase> Columns;
        /// <summary>
        /// Data manager given to every item this list builds, creates or adds; set by the
        /// constructors and by BuildList.
        /// </summary>
        private DMBase PdBaseload;
        /// <summary>
        /// Item type for NewItem; only BuildList sets it, so NewItem returns null until a list has
        /// been built.
        /// </summary>
        private System.Type PdBaseType;
        private Boolean isFiltered;

        public void SortPDBaseList(string sortDirection, string sortExpression)
        {
            // The list is replaced by whatever Sort_List returns, so later calls see the sorted
            // order.
            _pdBaseList = listManipulation.Sort_List<PDBase>(sortDirection, sortExpression, _pdBaseList);

        }

        public void FilterPDBaseList(string property, string filterValue)
        {
            // IsFiltered stays true after this; only its setter turns it off.
            _pdBFilterList = listManipulation.Filter<PDBase>(_pdBaseList, property, filterValue);
            isFiltered = true;
        }



        public PDBList()
        {

        }
        public PDBList(DMBase dbload)
        {

            PdBaseload = dbload;


        }

        public PDBList(System.Type t, DMBase dmObject, DMBase dbload)
        {

            BuildList(t, dmObject, dbload);
        }
        /// <summary>
        /// Clears the main list first, unlike AddListToList, which appends.
        /// </summary>
        public void Rebuild(System.Type t, DMBase dmObject, DMBase dbload)
        {
            _pdBaseList.Clear();

            BuildList(t, dmObject, dbload);
        }

        public void ClearList()
        {
            _pdBaseList.Clear();
        }

        /// <summary>
        /// A new item is made before each nextObject call and kept only while that call returns
        /// true; the item made for the call that returns false is dropped. A null dmObject leaves
        /// the list unchanged but still stores the type and loader.
        /// </summary>
        private void BuildList(System.Type t, DMBase dmObject, DMBase dbload)
        {

            PdBaseload = dbload;
            PdBaseType = t;
            if (dmObject != null)
                while (true)
                {

                    PDBase item;
                    item = FactoryClass.ConstructPdBase(t);
                    item.DmObject = dbload;
                    if (dmObject.nextObject(item) == false)
                        break;
                    _pdBaseList.Add(item);
                }

        }

        protected PDBase selectedItem;
        public PDBase SelectedItem
        {
            get { return selectedItem ; }
            // A null value is ignored and the old selection stays. The selection becomes the
            // list's own item with the same strId, or null if none matches, in which case no event
            // is raised. The save handler is added only when the item has no SaveItem handler at
            // all, so repeated selections do not add it twice.
            set
            {
                if (value != null )
                {
                    PDBase listitem = (PDBase)value;

                    selectedItem = GetPDObjectById(listitem.Id.strId);
                    if (selectedItem != null)
                    {

                        selectedItem.CreateDetailList();

                        OnChangedSelectedItem(selectedItem, EventArgs.Empty);
                        if (!selectedItem.SaveHandlerExists())
                            selectedItem.SaveItem += new EventHandler(selectedItem_SaveItem);

                    }
                }
            }
        }

        Boolean hasHandlers;

        public Boolean HasHandlers
        {
            get { return hasHandlers; }
            set { hasHandlers = value; }
        }
        /// <summary>
        /// Forwards with the current selection as sender, not the object that raised the event.
        /// </summary>
        void selectedItem_SaveItem(object sender, System.EventArgs e)
        {

            OnSaveSelectedItem(selectedItem, e);
        }


        public event EventHandler SaveSelectedItem;
        public event EventHandler ChangedSelectedItem;
        public event EventHandler ListUpdate;


        protected void OnSaveSelectedItem(object Item, EventArgs e)
        { if (SaveSelectedItem != null) SaveSelectedItem(Item, e); }

        protected void OnChangedSelectedItem(object Item, EventArgs e)
        { if (ChangedSelectedItem != null) ChangedSelectedItem(Item, e); }

        protected void OnListUpdate(object Item, EventArgs e)
        { if (ListUpdate != null) ListUpdate(Item, e); }

        


        /// <summary>
        /// Rebuilds the selected item's detail list and raises ChangedSelectedItem again; with no
        /// selection nothing happens.
        /// </summary>
        public virtual void UpdateDetailList(Boolean transfer = false)
        {
            if (selectedItem != null)
            {

                selectedItem.CreateDetailList();
                OnChangedSelectedItem(selectedItem, EventArgs.Empty);
            }
        }

        public virtual void UpdateList()
        {
            OnListUpdate(null, EventArgs.Empty);
         
        }


        public List<PDBase>  pdBFilterList {
            get{ return _pdBFilterList ;}
        }

        public List<PDBase> pdBaseList {
            get { return _pdBaseList; }
        }

        /// <summary>
        /// Appends to the current list and replaces the stored type and loader with these.
        /// </summary>
        public void AddListToList (System.Type t, DMBase dmObject, DMBase dbload)
        {
            BuildList( t, dmObject, dbload);

        }

        /// <summary>
        /// The default record is empty, so delimited exports write empty lines unless a subclass
        /// overrides this.
        /// </summary>
        public virtual string makeDelimitedRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            return "";

        }
        /// <summary>
        /// The item is saved before it is added, so a Save that throws leaves the list unchanged.
        /// </summary>
        public void AddAndSave(PDBase pdb)
        {
            pdb.DmObject = PdBaseload;
            pdb.Save();
            _pdBaseList.Add(pdb);
        }
        public void Add(PDBase pdb)
        {
            pdb.DmObject = PdBaseload;
            _pdBaseList.Add(pdb);
        }

        /// <summary>
        /// The new item is added to the list at once but not saved.
        /// </summary>
        public virtual PDBase NewItem()
        {
            if (PdBaseType != null && PdBaseload != null)
            {

                PDBase item;
                item = FactoryClass.ConstructPdBase(PdBaseType);
                item.DmObject = PdBaseload;
                _pdBaseList.Add(item);
                return item;
            }
            return null;
        }
        /// <summary>
        /// Matches the whole info text, ignoring case, through UpperInfo; "abc" finds an item whose
        /// info is "ABC". With no match a new item gets the given text, or null is returned when
        /// NewItem cannot make one.
        /// </summary>
        public PDBase FindAddObjectByInfo(String info)
        {

            PDBase item = _pdBaseList.Find(delegate(PDBase pdb) { return pdb.UpperInfo == info.ToUpper(); });
            if (item == null)
            {
                item = NewItem();
                if (item != null)
                    item.info = info;
            }
            return item;
        }

        public PDBase FindObjectByRemark(String remark)
        {

            return _pdBaseList.Find(delegate(PDBase pdb) { return pdb.Remark == remark ; });
        }

        public PDBase FindObjectByTableIndex(int index)
        {

            return _pdBaseList.Find(delegate(PDBase pdb) { return pdb.TableIndex== index; });
        }



        public void SerializeList(string filename)
        {
            // The types of the items are named, so that items of a derived type can be written.
            XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<PDBase>), _pdBaseList.Select(pdb => pdb.GetType()).Distinct().ToArray());
            using (TextWriter writer = new StreamWriter(filename))
            {
                serializer.Serialize(writer, _pdBaseList);
            }
        }

        /// <summary>
        /// Returns false when the list has no loader; otherwise it returns the loader's result.
        /// </summary>
        public Boolean DropListTable()
        {

            if (PdBaseload == null)
                return false;
            return PdBaseload.DropTable();

        }

        public Boolean DeleteList()
        {
            if (PdBaseload == null)
                return false;
            return PdBaseload.DeleteAll();

        }

        public Boolean DeleteDetailList(PDBase MasterObject)

        {
            if (PdBaseload == null)
                return false;
            return PdBaseload.DeleteDetailList(MasterObject);

        }


        public PDBase GetPDObjectById(String id)
        {
           

            return _pdBaseList.Find(delegate(PDBase pdb) { return pdb.Id.strId == id; });
        }

        /// <summary>
        /// Substring match ignoring case; returns the first hit in list order.
        /// </summary>
        public PDBase FindObjectByInfo(String info)
        {
           
            return _pdBaseList.Find(delegate(PDBase pdb) { return pdb.UpperInfo.Contains(info.ToUpper()); });
        }

        public List<PDBase> FindObjectsByInfo(String info)
        {

            return _pdBaseList.FindAll(delegate(PDBase pdb) { return pdb.UpperInfo.Contains(info.ToUpper()); });
        }

        public List<PDBase> FindObjectsByTreelevel(int level)
        {

            return _pdBaseList.FindAll(delegate(PDBase pdb) { return pdb.TreeLevel == level; });
        }

        /// <summary>
        /// Compares only the date parts, so any time on the same day matches.
        /// </summary>
        public List<PDBase> FindObjectsByTreelevelAndTimestamp(int level, DateTime date )
        {

            return _pdBaseList.FindAll(delegate(PDBase pdb) {
                if(pdb.TreeLevel == level && pdb.BaseTimestamp.Date == date.Date) return true; else return false; });
        }

        /// <summary>
        /// Returns the items whose IDMaster is neither null nor empty.
        /// </summary>
        public List<PDBase> FindObjectsByMasterId()
        {
            return _pdBaseList.FindAll(delegate(PDBase pdb) { return !string.IsNullOrEmpty( pdb.IDMaster); });
        }

        /// <summary>
        /// Reads the named property by reflection on each item. Strings are compared as they are,
        /// Int32 and Double values through ToString, so the text must match the current culture's
        /// format; 2.5 may need "2,5". Other property types never match, and the search stops with
        /// null at the first item that lacks the property.
        /// </summary>
        public PDBase FindObjectByFieldValue(string field, string value)
        {
            foreach (PDBase pdb in _pdBaseList)
            {
                PropertyInfo pi = pdb.GetType().GetProperty(field);
                if (pi != null)
                {
                    if (pi.PropertyType == typeof(string))
                    {
                        if ((string)pi.GetValue(pdb, null) == value)
                            return pdb;

                    }
                    else if (pi.PropertyType == typeof(System.Int32))
                    {
                        if (((System.Int32)pi.GetValue(pdb, null)).ToString()  == value)
                            return pdb;
                    }
                    else if (pi.PropertyType == typeof(System.Double))
                    {
                        if (((System.Double)pi.GetValue(pdb, null)).ToString() == value)
                            return pdb;
                    }
                  
                }
                else
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Gives every item that has an Id a new 32-digit key through Id.Id, which also updates the
        /// matching identifier, then calls SaveGuid on it.
        /// </summary>
        public void ReNumber()
        {
            foreach (PDBase pdb in _pdBaseList)
            {
                if (pdb.Id != null)
                {
                    Guid guidID = Guid.NewGuid();
                    pdb.Id.Id = guidID.ToString("N");
                    pdb.SaveGuid();
                }
            }
        }
        /// <summary>
        /// Runs in list order; an exception from one item stops the rest.
        /// </summary>
        public  void Transfer()
        {
            foreach (PDBase pdb in _pdBaseList)
            {
                pdb.Transfer();

            }
        }
        
        /// <summary>
        /// Returns false only for an empty file name; otherwise the file is overwritten. The header
        /// is Header if given, else the DisplayName of each field in Fl, or in the first item's
        /// query field list, each followed by ";". An empty header still writes an empty first
        /// line. Each item is populated from its manager before its record is built, and items
        /// without a manager give an empty line.
        /// </summary>
        public Boolean SaveAsFile(string FileName,string Header = "" , FieldList Fl = null, Boolean delimited = false)
        {
            Boolean retvalue = false;

            if (!string.IsNullOrEmpty(FileName))
            {

                string saveheader = Header;
                StreamWriter recordfile = new StreamWriter(FileName);
             
                 if(string.IsNullOrEmpty(saveheader))
                     if(_pdBaseList.Count > 0)
                     {
                         PDBase first = _pdBaseList[0];
                         if (first.DmObject != null)
                             if (first.DmObject.Query != null)
                             {
                                 if( Fl == null)
                                     foreach(BField f in first.DmObject.Query.fieldlist.fieldList)
                                     {
                                        saveheader += f.DisplayName + ";";
                                     }
                                 else 

                                 foreach (BField f in Fl.fieldList)
                                 {
                                     saveheader += f.DisplayName + ";";
                                 }

                             }


                     }
                    recordfile.Write(saveheader);
                 recordfile.WriteLine();
                 foreach(PDBase pdb in _pdBaseList )
                 {
                     if(pdb.DmObject != null)

                     {
                         pdb.DmObject.PopulateFields (pdb);
                         if(delimited)
                             recordfile.Write(makeDelimitedRecord(pdb.DmObject.Query.fieldlist, Fl));
                         else   
                             recordfile.Write(makeTextRecord(pdb.DmObject.Query.fieldlist, Fl));

                     }
                     recordfile.WriteLine();
                 }
                recordfile.Close();
                retvalue = true;
                }

            return retvalue;
        }

        /// <summary>
        /// Receives the item's query field list and the field selection passed to SaveAsFile, which
        /// may be null.
        /// </summary>
        public abstract string makeTextRecord(FieldList Fields, FieldList SelectedFields = null);
    }

    }
