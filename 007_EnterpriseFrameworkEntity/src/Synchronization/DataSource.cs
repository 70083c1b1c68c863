/*
 * Keeps a bindable, sortable and filterable list of BindableEntity rows in which each row can hold
 * child DataSource lists as extended properties, forming a master-detail tree. Relations are
 * recorded in relationType (relation name mapped to one owner-type-name and child-type pair), and
 * the foreign key property for each child type is recorded in tblRefHolder; child sources receive
 * the parent's pivot maps and tblRefHolder through SetPivotValues2, and callers assign
 * relationType to them after construction. An empty list is kept non-empty by a Temporary
 * placeholder row, which InsertItem drops as soon as another row is inserted. Row states (New,
 * Modified, Original, Deleted, Temporary) drive GetChanges, which walks the tree and packs
 * entities into PersistenceBox objects, while AcceptChanges and RejectChanges walk the same tree
 * to settle or undo edits. Persisted rows removed from the list wait in RemovedItems until changes
 * are accepted or rejected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using System.Reflection;


using EnterpriseFramework.Entity;
using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.Entity.Projection;

using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Common;
namespace EnterpriseFramework.Entity.Synchronization
{
    /// <summary>
    /// Items is the list this source shows; _originalList holds the same rows without a filter
    /// applied. Rows are added through AddNewCore and InsertItem, except where ImportRows,
    /// RemoveItem and doFilter write to Items directly without raising per-item ListChanged events.
    /// </summary>
    public class DataSource : BindingList<BindableEntity>, IBindingListView, IDataChangeSensor, IDisposable
    {

        /// <summary>
        /// Set by the constructors, or from the first row of the list the source was built with;
        /// AddNewCore creates instances of this type, so it must be set before any row is added.
        /// </summary>
        public System.Type BaseEntityType
        {
            get { return _baseEntityType; }
        }
        public delegate void RecordAddedEventHandler(object sender, RecordAddedEventArgs e);

        #region "   New Stuff   "

        /// <summary>
        /// Adds a relation to the data source.
        /// if Datasource is empty will add a new BindableEntity of type of refType.
        /// </summary>
        /// <param name="refName">Relation name.</param>
        /// <param name="refType">Type of the referenced object.</param>
        public void AddDefaultRelation(string refName, Type refType)
        {
            // Registers refName as a relation whose owner is the base entity type; a name that is
            // already registered keeps its first definition. On an empty list it calls
            // AddNewCore(), which adds a New row and, through InjectRelation, gives that row a
            // Temporary child list for every relation owned by its type, including this one.
            if (!relationType.ContainsKey(refName))
            {
                Dictionary<string, Type> tmpRef = new Dictionary<string, Type>();
                tmpRef.Add(_baseEntityType.Name, refType);
                relationType.Add(refName, tmpRef);
            }

            if (this.Items.Count == 0)
            {
                AddNewCore();
            }

        }

        /// <summary>
        /// Adds a relation to the data source.
        /// if Datasource is empty will add a new BindableEntity of type of refType.
        /// </summary>
        /// <param name="refName">Relation name.</param>
        /// <param name="refType">Type of the referenced object.</param>
        public void AddDefaultRelation(string refName, Type dataSourceType, Type refType)
        {
            // Same as the overload above, except the owner name comes from dataSourceType. Because
            // InjectRelation and createRelationForInnerList match rows by that owner name, this
            // lets a relation be declared for rows one level below this list rather than for its
            // own rows.
            if (!relationType.ContainsKey(refName))
            {
                Dictionary<string, Type> tmpRef = new Dictionary<string, Type>();
                tmpRef.Add(dataSourceType.Name, refType);
                relationType.Add(refName, tmpRef);
            }

            if (this.Items.Count == 0)
            {
                AddNewCore();
            }

        }

        /// <summary>
        /// Answers whether the detail list named refName under the row whose RealObjectId equals
        /// parentId already holds loaded data. It is false when no such row exists, and false when
        /// the child list has exactly one row that is Temporary or New, which is the shape left by
        /// the placeholder logic; for example a child list with one Original row, or with two rows
        /// of any state, gives true.
        /// </summary>
        public bool IsLoadedCurrentDetailRow(string refName, Object parentId)
        {
            BindableEntity findBindable = this.Items.Where(p => p.RealObjectId.Equals(parentId)).FirstOrDefault();
            bool result = true;
            if (findBindable == null)
                result = false;
            else
            {
                DataSource list = findBindable.GetProperty(refName).Value as DataSource;

                if((list.Items.Count == 1) && (list[0].RowState == EntityState.Temporary || list[0].RowState == EntityState.New))
                    result = false;
                else result = true;                
            }
            return result;
        }


        /// <summary>
        /// Attaches list as the child list refName of the row whose RealObjectId equals parentId;
        /// nothing happens when no such row exists. The new rows are subscribed so their property
        /// changes reach PropertyChangedValue.
        /// </summary>
        public void ImportDetailRows(IList<BindableEntity> list, string refName, Object parentId,bool refresh)
        {
            BindableEntity findBindable = this.Items.Where(p => p.RealObjectId.Equals(parentId)).FirstOrDefault();
            if (findBindable != null)
            {
                foreach (BindableEntity f in list)
                    f.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);


                TrackableProperty prop = findBindable.GetProperty(refName);
                DataSource chDs = null;
                // An empty import still yields a child list: the type-based constructor adds one
                // Temporary placeholder typed from the registered relation, so refName must
                // already be in relationType. The list-based constructor does not set
                // ParentEntity, hence the assignment below for both paths.
                if (list.Count == 0)
                    chDs = new DataSource(relationType[refName].Values.FirstOrDefault(), findBindable, this);
                else
                    chDs = new DataSource(list, this);
                


                     chDs.ParentEntity = findBindable;
                     // EditRelation overwrites an existing property of that name while keeping the
                     // row's RowState, or registers a new one when the row has none.
                     EditRelation(findBindable, refName, chDs, typeof(DataSource));
                
                    // Only a refresh raises a Reset, so callers importing several detail lists can
                    // pass false for all but the last.
                    if (refresh)
                    {
                        OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
                        RaiseListChangedEvents = true;
                    }

                }



        }


        /// <summary>
        /// Relays property changes of every subscribed row to PropertyChangedValue, with the row as
        /// sender. Subscriptions are made in SetObjectBind, ImportRows and ImportDetailRows.
        /// </summary>
        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChangedValue != null)
                PropertyChangedValue(sender, e);
        }

        /// <summary>
        /// Adds one master object with its detail lists. Each tuple gives the relation name
        /// (Item1), the child type (Item2) and the child objects (Item3). A master whose
        /// RealObjectId already matches a row in the list leaves the list unchanged.
        /// </summary>
        public void ImportRows(object masterRow, IList<Tuple<string, Type, object[]>> detailsInfo)
        {


            #region "   Creating master row   "
            ArrayList mrow = new ArrayList();
            mrow.Add(masterRow);
            // CreateList wraps the raw master object into a BindableEntity; only element 0 of the
            // result is used.
            IList<BindableEntity> masterbindablelst = BindableEntity.CreateList(mrow.ToArray());
            #endregion

            
            
            #region "   Check for existance   "
            BindableEntity findBindable = this.Items.Where(p => p.RealObjectId.Equals(masterbindablelst[0].RealObjectId)).FirstOrDefault();
            if (findBindable != null)
            {

            }
#endregion
            
            
            
            #region   "   Insertaion in a not exis object   "
            else
            {
                findBindable = masterbindablelst[0];

                // Stores the wrapper in the entity's public field named BindableEntity through
                // reflection, giving the entity a link back to its wrapper. Every entity type
                // placed in a DataSource needs this field: GetField returns null otherwise and the
                // SetValue call throws. The same step recurs wherever rows are created in this
                // class.
                findBindable.Underlay.Entity.GetType().GetField("BindableEntity").SetValue(findBindable.Underlay.Entity, findBindable);


                // Writing to Items and _originalList directly skips InsertItem, so no placeholder
                // is removed and InjectRelation does not run; the Reset at the end tells bound
                // controls about the new row.
                this.Items.Add(findBindable);
                _originalList.Add(findBindable);
                findBindable.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);

                #region "   Adding masster child rowss   "
                foreach (var info in detailsInfo)
                {
                    if (findBindable != null)
                    {
                        IList<BindableEntity> tmpDictLst = BindableEntity.CreateList(info.Item3.ToArray());

                        #region "   Check for empty child list. Will add a new child object   "

                        // A detail tuple with no objects still gets a child list holding one
                        // Temporary placeholder; CreateEmptyChildList registers it under the
                        // relation name with an "lnk" prefix.
                        if (tmpDictLst.Count == 0)
                        {
                            EntityRelationTypeAttribute eMustAdd = new EntityRelationTypeAttribute();
                            eMustAdd.KeyName = info.Item1;
                            eMustAdd.ReferenceType = info.Item2;
                            this.CreateEmptyChildList(findBindable, eMustAdd, false);
                            continue;
                        }

                        #endregion

                        // Loaded children form their own DataSource attached under Item1; the
                        // relation must already have an entry in tblRefHolder only for later
                        // placeholder creation, not for this step.
                        DataSource dsRef1 = new DataSource(tmpDictLst, this);
                        this.AddRelation(findBindable, info.Item1, dsRef1, typeof(DataSource));
                        dsRef1.ParentEntity = findBindable;
                        // Loaded detail rows are marked Original, so GetChanges treats them as
                        // persisted until they are edited.
                        foreach (BindableEntity dr in dsRef1)
                        {

                            dr.Underlay.Entity.GetType().GetField("BindableEntity").SetValue(dr.Underlay.Entity, dr);
                            dr.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
                            dr.RowState = EntityState.Original;

                        }
                    }
                }
                #endregion



                // One Reset after the whole import replaces per-row notifications, since rows were
                // put into Items without going through InsertItem.
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
                RaiseListChangedEvents = true;

            }
            #endregion

        }
        #endregion
        #region "   Private Members   "
        /// <summary>
        /// Index of the row added by the most recent InsertItem, or -1 when no added row is
        /// pending; CancelNew and EndNew read and clear it.
        /// </summary>
        private int _lastPosNew = -1;
        public event AddingNewEventHandler AddingRecord;
        public event RecordAddedEventHandler RecordAdded;
        /// <summary>
        /// Raised by item_PropertyChanged with the changed row as sender.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> PropertyChangedValue;
        /// <summary>
        /// Full row set used by filtering: doFilter rebuilds Items from it and RemoveFilter copies
        /// it back, so rows hidden by a filter are kept here.
        /// </summary>
        private List<BindableEntity> _originalList = new List<BindableEntity>();
        private System.Type _baseEntityType;
        private string _filter;
        private IDataSourceFilter _dataSourceFilter;
        /// <summary>
        /// The row that owns this child list; AddNewCore writes its RealObjectId into the foreign
        /// key of each new row, and RemoveItem uses it to rebuild a placeholder when the list
        /// empties.
        /// </summary>
        internal BindableEntity ParentEntity;
        /// <summary>
        /// Guard that limits InjectRelation to one nested level: set while a placeholder's own
        /// relations are being injected, and reset to false after each top-level call.
        /// </summary>
        bool emptyInject = false;
        /// <summary>
        /// Position of the last inserted row; AddNewByType and GetPropetiesOfType use the row at
        /// this index to reach child lists.
        /// </summary>
        int lastNewPosition = 0;

        private int lastPosNew
        {
            get { return _lastPosNew; }
            set { _lastPosNew = value; }
        }
        #endregion
        #region Test Type Give Property Im Pivot
        /// <summary>
        /// Pivot column name mapped to the level value it shows; filled by SetPivotDefaultInfo and
        /// shared with child sources by SetPivotValues2.
        /// </summary>
        Dictionary<string,long> resultPivotCols = new Dictionary<string, long>();

        /// <summary>
        /// Name of the property on second-table rows that holds the RealObjectId of the first-table
        /// row they belong to; Pivot groups by it.
        /// </summary>
        string pivotFirstTableKeyName;
        string pivotMapTableKeyName;
        System.Collections.ArrayList pivotInfoHolder = new System.Collections.ArrayList();
        System.Type PivotColumnType;
        string pivotTargetColumn;
        #endregion

        #region Pivot
        /// <summary>
        /// Prepares pivot columns: one column per entry of mapTable, named targetAttrName plus a
        /// counter starting at 1. Example: targetAttrName "Qty" with two map entries whose
        /// levelFiledName values are 10 and 20 gives Qty1 mapped to 10 and Qty2 mapped to 20. The
        /// level value's text must parse as a long, or long.Parse throws.
        /// </summary>
        public void SetPivotDefaultInfo(IList<System.Object> mapTable , string firstTableId, string levelFiledName, System.Type table2Type, System.Type table1Type, System.Type pivotColType, string targeAttrName)
        {
            pivotFirstTableKeyName = firstTableId;
            pivotMapTableKeyName = levelFiledName;
            // Marks table1Type as pivoted; hasPivot only tests membership, so adding the same type
            // again has no further effect.
            pivotInfoHolder.Add(table1Type);
            PivotColumnType = pivotColType;
            pivotTargetColumn = targeAttrName;


            int i = 0;
            resultPivotCols.Clear();
            foreach (object mapEntry in mapTable)
            {
                string key = targeAttrName + (++i).ToString();
                if(!resultPivotCols.ContainsKey(key))
                resultPivotCols.Add(key, long.Parse( mapEntry.GetType().GetProperty(levelFiledName).GetValue(mapEntry, null).ToString()));


                // Each column name is recorded with table2Type, replacing an earlier entry of the
                // same name; CreateDefaultPivotCoumns registers one Int64 property per key in this
                // map.
                if (extendedPropertyTypeHolder.ContainsKey(key))
                {
                    extendedPropertyTypeHolder.Remove(key);
                }
                extendedPropertyTypeHolder.Add(key, table2Type);

            }

         
        }
        private Dictionary<string, Type> extendedPropertyTypeHolder = new Dictionary<string, Type>();


        /// <summary>
        /// Spreads second-table rows into the pivot columns of each row in this list. With an empty
        /// table2 the rows only receive the default pivot columns.
        /// </summary>
        public void Pivot(IList<System.Object> table2)
        {
            
            if (table2.Count == 0) {
                foreach (BindableEntity tRow1 in this.Items)
                    CreateDefaultPivotCoumns(tRow1);
                return;

            }

            // The property lookup uses the first element's type, so every element of table2 must
            // be of that type.
            Type table2Type = table2.First().GetType();
            var privotProp = table2Type.GetProperty(pivotFirstTableKeyName);
            // Groups second-table rows by the first-table key they carry; ToLookup returns an
            // empty group, not null, for a key that has no rows.
            var table2Groups = table2.ToLookup(f => privotProp.GetValue(f,null));

             foreach (BindableEntity pivotRow in this.Items)
             {
                 // Every row gets each pivot column with type PivotColumnType and initial value 0,
                 // so columns with no matching second-table row read as 0.
                 AttributeExtendHandler extRow = new AttributeExtendHandler();
                 foreach (string key in resultPivotCols.Keys)
                 {
                     extRow.RegisterAttribute(key, PivotColumnType, 0);
                 }

                 // Saved before the pivot writes and put back after them, so filling pivot cells
                 // leaves the row in the state it had before pivoting.
                 EntityState entityState = pivotRow.RowState;


                 

                 pivotRow.Extender.Register(extRow);

                 pivotRow.IgnorePropertyChange = true;


                 // Group lookup by RealObjectId uses object equality, so the key property and
                 // RealObjectId must hold values of the same boxed type to match.
                 var pivotValue = (IList<object>)table2Groups[pivotRow.RealObjectId];


                 if (pivotValue == null)
                 { }
                 else
                 {

                     foreach (object pivotValueRow in pivotValue)
                     {

                         // Finds the column whose level equals this second-table row's level
                         // value; with the example above, a row with level 20 writes into Qty2. A
                         // level with no column gives a null name.
                         string refKey = resultPivotCols.Where(r => r.Value == long.Parse(pivotValueRow.GetType().GetProperty(pivotMapTableKeyName).GetValue(pivotValueRow, null).ToString())).Select(r => r.Key).FirstOrDefault();

                         pivotRow.SetPropertyValue(refKey, pivotValueRow.GetType().GetProperty(pivotTargetColumn).GetValue(pivotValueRow, null));
                     }

                     pivotRow.RowState = entityState;

                     pivotRow.IgnorePropertyChange = false;
                 }
             }

             
            // A single Reset after all rows are filled refreshes bound views once instead of per
            // cell.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }


        /// <summary>
        /// Wraps one optional row into a list; a null propObject gives an empty list, which makes
        /// CreateReference build a placeholder child list instead.
        /// </summary>
        private void AddExtendedProperty(string propName, string refKeyName, BindableEntity propObject, Type propType, bool isFlatProp)
        {
            IList<BindableEntity> lst = new List<BindableEntity>();
            if (propObject != null)
                lst.Add(propObject);
            CreateReference(propName, refKeyName, lst, propType, isFlatProp);
        }

        /// <summary>
        /// Records refKeyName as the foreign key for refType (first registration per type wins) and
        /// then builds the relation through the BindableEntity overload. A null refData produces
        /// one fresh refType instance; a list whose first element is already a BindableEntity is
        /// passed through as is, and any other list is wrapped with CreateList first.
        /// </summary>
        public void CreateReference<Target>(string refName, string refKeyName, IList<Target> refData, Type refType)
        {
            KeyName = refKeyName;

            if (!tblRefHolder.ContainsKey(refType.FullName))
                tblRefHolder.Add(refType.FullName, refKeyName);
            ArrayList lst = new ArrayList();
            if (refData == null)
            {
                object t = Activator.CreateInstance(refType);
                // New entities take their Key from Identity.Instance.Key; refType must have a
                // public parameterless constructor and a writable Key property.
                t.GetType().GetProperty("Key").SetValue(t, Identity.Instance.Key, null);
                lst.Add((Object)t);
            }
            else
                lst.AddRange(refData.ToArray());
            if (refData != null && refData.Count > 0 && refData[0] is BindableEntity)
            {
                CreateReference(refName, refKeyName, refData as IList<BindableEntity>, refType, false);

            }
            else
            {
                IList<BindableEntity> tmpDictLst = BindableEntity.CreateList(lst.ToArray());
                CreateReference(refName, refKeyName, tmpDictLst, refType, false);
            }

        }
        /// <summary>
        /// Returns the child list relationName of the row whose RealObjectId equals parentId, or
        /// null when no row matches.
        /// </summary>
        public DataSource GetRelation(Int64 parentId, string relationName)
        {
            BindableEntity parentEntity = this.Items.Where(p => p.RealObjectId.Equals(parentId)).FirstOrDefault();
            if(parentEntity == null) return null;
            return parentEntity.GetPropertyValue(relationName) as DataSource;
        }
        /// <summary>
        /// Like the overload above but matches on any property; every row compared before the match
        /// must have a non-null value for relationFiledName, since Equals is called on it.
        /// </summary>
        public DataSource GetRelation(string relationFiledName, object relationFiledValue, string relationName)
        {
            BindableEntity parentEntity = this.Items.Where(p => p.GetPropertyValue(relationFiledName).Equals(relationFiledValue)).FirstOrDefault();
            if(parentEntity == null) return null;
            return parentEntity.GetPropertyValue(relationName) as DataSource;
        }
        public DataSource GetRelation(BindableEntity currentRecord, string relationName)
        {
            return currentRecord.GetPropertyValue(relationName) as DataSource;
        }
        /// <summary>
        /// Lists the base entity type first, then the child type of each relation in relationType
        /// order; a type used by several relations appears once per relation.
        /// </summary>
        public IList<Type> AllRelatedTypes
        {
            get
            {
                IList<Type> retLst = new List<Type>();
                retLst.Add(_baseEntityType);
                foreach (Dictionary<string, Type> tmpdict in relationType.Values)
                {
                    foreach (Type t in tmpdict.Values)
                    {
                        retLst.Add(t);
                    }
                }
                return retLst;

            }
            
        }
        /// <summary>
        /// Adds a row of newType: the base type goes through AddNewCore as a New row, and any other
        /// type is added as a New row to the child list of the row at lastNewPosition, found
        /// through the relation whose child type is newType.
        /// </summary>
        public object AddNewByType(Type newType)
        {
            object ret = null;
            if (_baseEntityType == newType)
            {

                ret = AddNewCore();
            }
            else
            {
                string parentRelationTypeName = relationType.Where(itm => itm.Value.Values.FirstOrDefault() == newType).FirstOrDefault().Key;
                ret = GetRelation(this[lastNewPosition], parentRelationTypeName).AddNewCore();
            }

            return ret;
            
        }
        /// <summary>
        /// Searches this list, or for other types the child lists of each row, for the first row
        /// whose property text equals the text of findValue; an int 5 therefore matches a stored
        /// string "5". Returns null when no relation has findedType as child type.
        /// </summary>
        public BindableEntity Find(Type findedType, string findByPropertyName, object findValue)
        {
            BindableEntity retEntity = null;

            if (_baseEntityType == findedType)
            {
                retEntity = this.Items.Where(itm => itm.GetProperty(findByPropertyName).Value.ToString().Equals(findValue.ToString())).FirstOrDefault();
            }
            else
            {
                // Relations are matched by their child type, so the search reaches only one
                // relation per type and descends recursively through ds.Find for deeper levels.
                string parentRelationTypeName = relationType.Where(itm => itm.Value.Values.FirstOrDefault() == findedType).FirstOrDefault().Key;
                if (parentRelationTypeName == null) return null;
                foreach (BindableEntity r in this.Items)
                {
                    // The loop ends at the first row without this child list, and also at the
                    // first match.
                    DataSource ds = GetRelation(r, parentRelationTypeName);
                    if (ds == null)
                        break;
                    retEntity = ds.Find(findedType, findByPropertyName, findValue);
                    if (retEntity != null)
                        break;
                }
            }

            return retEntity;
            
        }
        /// <summary>
        /// Returns the property list of the row at lastNewPosition, or of the matching row in its
        /// child list for other types; both need that row and relation to exist.
        /// </summary>
        public List<Property> GetPropetiesOfType(Type myType)
        {
            List<Property> retProp;
            if (myType == _baseEntityType)
                retProp = base[lastNewPosition].GetProperties();
            else
            {
                string parentRelationTypeName = relationType.Where(itm => itm.Value.Values.FirstOrDefault() == myType).FirstOrDefault().Key;
                retProp = GetRelation(this[lastNewPosition], parentRelationTypeName).GetPropetiesOfType(myType);
            }
            return retProp;
        }
        /// <summary>
        /// Builds the child list refName for rows of this source. An empty relatedList gives every
        /// target row a placeholder child list typed refType; otherwise children are grouped by
        /// their refKeyName value and each target row receives the group whose key equals its
        /// RealObjectId.
        /// </summary>
        public void CreateReference(string refName, string refKeyName, IList<BindableEntity> relatedList, Type refType, bool isFlatProp)
        {

            
            if(relatedList.Count == 0 )
            {
                this.addRelationDefinition(refName, refType);
                string parentRelationTypeName = this.getRelationDefinition(refName);
                foreach (BindableEntity tRow1 in this.Items)
                {
                    createRelationForEmtyList(refName, refType, isFlatProp, parentRelationTypeName, tRow1);
                }
            
            }

            else
            {
                // The definition takes the child type from the first related row, not from
                // refType; a refName that is already registered keeps its earlier owner and child
                // type.
                this.addRelationDefinition(refName, relatedList[0].Underlay.EntityType);
                // Grouping once up front lets each parent row fetch its children with a hash
                // lookup instead of scanning relatedList.
                Hashtable tblParentChild = orderchildList(refKeyName, relatedList);
                string parentRelationTypeName = this.getRelationDefinition(refName);
    
                foreach (BindableEntity parentRow in this.Items)
                {
                    // Property-change tracking is off while relations are attached, and the
                    // finally block turns it back on even if attaching throws.
                    parentRow.IgnorePropertyChange = true;
                    try
                    {
                        createRelationForInnerList(refName, relatedList, isFlatProp, tblParentChild, parentRelationTypeName, parentRow);
                    }
                    finally
                    {
                        parentRow.IgnorePropertyChange = false;
                    }




                }


            }

        }

        /// <summary>
        /// Sorts the children by key and buckets them per key value. Example: children a, b, c with
        /// keys 7, 3, 7 give {3: [b], 7: [a, c]}; OrderBy is stable, so rows sharing a key keep
        /// their input order. Key values must be comparable with each other for the sort.
        /// </summary>
        private static Hashtable orderchildList(string refKeyName, IList<BindableEntity> relatedList)
        {
            var srtLst = relatedList.OrderBy(c => c.GetPropertyValue(refKeyName)).ToList();


            Hashtable tblParentChild = new Hashtable();
            foreach (BindableEntity chGetItm in srtLst)
            {
                Object pkey = chGetItm.GetPropertyValue(refKeyName);
                if (!tblParentChild.ContainsKey(pkey))
                {
                    List<BindableEntity> tmpn = new List<BindableEntity>();
                    tblParentChild.Add(pkey, tmpn);
                }

                IList<BindableEntity> newHt = (IList<BindableEntity>)tblParentChild[pkey];

                newHt.Add(chGetItm);

            }
            return tblParentChild;
        }

        /// <summary>
        /// Returns the owner type name of a relation; the relation must exist, which
        /// CreateReference ensures by calling addRelationDefinition first.
        /// </summary>
        private string getRelationDefinition(string refName)
        {
            Dictionary<string, Type> hd = relationType[refName];
            string parentRelationTypeName = hd.FirstOrDefault().Key;
            return parentRelationTypeName;
        }

        /// <summary>
        /// Owner is always the base entity type here; use AddDefaultRelation with dataSourceType to
        /// register a relation owned by a lower level.
        /// </summary>
        private void addRelationDefinition(string refName, Type refType)
        {
            if (!relationType.ContainsKey(refName))
            {
                
                
                Dictionary<string, Type> tmpRef = new Dictionary<string, Type>();
                tmpRef.Add(_baseEntityType.Name, refType);
                relationType.Add(refName, tmpRef);
   
            }
        }

        /// <summary>
        /// Picks where children attach. When the base type name ends with the owner name, children
        /// attach directly to parentRow; for example owner "Order" matches base "SalesOrder" as
        /// well as "Order". Otherwise the relation whose child type name ends with the owner name
        /// is looked up, and children attach to each row of parentRow's list for that relation.
        /// </summary>
        private void createRelationForInnerList(string refName, IList<BindableEntity> relatedList, bool isFlatProp, Hashtable tblParentChild, string parentRelationTypeName, BindableEntity parentRow)
        {
            if (!BaseEntityType.Name.EndsWith(parentRelationTypeName))
            {

                string pdsKeyName = relationType.Where(itm => itm.Value.FirstOrDefault().Value.FullName.EndsWith(parentRelationTypeName)).FirstOrDefault().Key;

                var pds = parentRow.GetRelation(pdsKeyName);

                foreach (BindableEntity currentRow in pds)
                {

                    IList<BindableEntity> ch = null;
                    
                    // Lookup is by RealObjectId against the grouped foreign-key values, so both
                    // must be the same boxed type for a child to be found.
                    if (tblParentChild.ContainsKey(currentRow.RealObjectId))
                        ch = (IList<BindableEntity>)tblParentChild[currentRow.RealObjectId];


                    // A row without children gets a Temporary placeholder of the same entity type
                    // as the related rows, with its foreign key set to the row's RealObjectId.
                    if (ch == null || ch.Count == 0)
                    {
                        object t = Activator.CreateInstance(relatedList[0].Underlay.Entity.GetType());
                        t.GetType().GetProperty("Key").SetValue(t, Identity.Instance.Key, null);

                        ArrayList tmplst = new ArrayList();
                        tmplst.Add((Object)t);

                        ch =  BindableEntity.CreateList(tmplst.ToArray());
                        BindableEntity newRow = ch[0];
                        newRow.Underlay.Entity.GetType().GetField("BindableEntity").SetValue(newRow.Underlay.Entity, newRow);
                        // The foreign key property name comes from tblRefHolder by the child
                        // type's full name; the type must have been registered through
                        // CreateReference or InitializeRefrence, or the Hashtable returns null and
                        // ToString throws.
                        newRow.SetPropertyValue(tblRefHolder[newRow.Underlay.EntityType.FullName].ToString(), currentRow.RealObjectId);
                        CreateDefaultPivotCoumns(newRow);
                        newRow.RowState = EntityState.Temporary;
                    }
                    else
                    {
                        foreach (BindableEntity Ch in ch)
                        {
                            // Loaded children start as Original, so only later edits make them
                            // part of GetChanges.
                            Ch.RowState = EntityState.Original;
                        }



                    }




                    // The child source shares the same relationType dictionary, so a relation
                    // added later at any level is visible in every source of the tree.
                    DataSource dr = new DataSource(ch, this);

                    dr.ParentEntity = currentRow;
                    dr.relationType = relationType;

                    // The declared property type is Int64 when isFlatProp is set and DataSource
                    // otherwise; the value passed is the child source in both cases.
                    AddRelation(currentRow, refName, dr, isFlatProp ? typeof(Int64) : typeof(DataSource));

                }
            }
            else
            {
                IList<BindableEntity> ch = null;


                if (tblParentChild.ContainsKey(parentRow.RealObjectId))
                    ch = (IList<BindableEntity>)tblParentChild[parentRow.RealObjectId];

                if (ch == null || ch.Count == 0)
                {
                    object t = Activator.CreateInstance(relatedList[0].Underlay.Entity.GetType());
                    t.GetType().GetProperty("Key").SetValue(t, Identity.Instance.Key, null);

                    ArrayList tmplst = new ArrayList();
                    tmplst.Add((Object)t);

                    ch = BindableEntity.CreateList(tmplst.ToArray());
                    BindableEntity newRow = ch[0];
                    newRow.Underlay.Entity.GetType().GetField("BindableEntity").SetValue(newRow.Underlay.Entity, newRow);
                    newRow.SetPropertyValue(tblRefHolder[newRow.Underlay.EntityType.FullName].ToString(), parentRow.RealObjectId);
                    CreateDefaultPivotCoumns(newRow);
                    newRow.RowState = EntityState.Temporary;
                }
                else
                {
                    foreach (BindableEntity Ch in ch)
                    {
                        Ch.RowState = EntityState.Original;
                    }



                }




                DataSource dr = new DataSource(ch, this);

                dr.ParentEntity = parentRow;
                dr.relationType = relationType;

                AddRelation(parentRow, refName, dr, isFlatProp ? typeof(Int64) : typeof(DataSource));
                
            }
        }



        /// <summary>
        /// Child type full name mapped to the name of its foreign key property; shared with child
        /// sources so they can fill that key on new rows.
        /// </summary>
        Hashtable tblRefHolder = new Hashtable();
        string _keyName = string.Empty;
        /// <summary>
        /// Relation name mapped to a one-entry dictionary from owner type name to child type. The
        /// name lists used by GetChanges, AcceptChanges, RejectChanges, ClearError and Dispose all
        /// come from these keys.
        /// </summary>
        internal Dictionary<string,Dictionary<string,Type>> relationType = new Dictionary<string, Dictionary<string,Type>>();

        public string KeyName
        {
            get { return _keyName; }
            set { _keyName = value; }
        }
        /// <summary>
        /// Copies pivot settings from the parent source. The collections are assigned, not copied,
        /// so later changes through the parent, such as a new SetPivotDefaultInfo call, are seen by
        /// the child too. A null parent leaves this source with its own empty collections.
        /// </summary>
        private void SetPivotValues2(DataSource parentds)
        {
            if (parentds == null) return;



            pivotFirstTableKeyName = parentds.pivotFirstTableKeyName;
            pivotMapTableKeyName = parentds.pivotMapTableKeyName ;
            pivotInfoHolder = parentds.pivotInfoHolder;
            PivotColumnType = parentds.PivotColumnType ;
            pivotTargetColumn = parentds.pivotTargetColumn;

            resultPivotCols = parentds.resultPivotCols;
            extendedPropertyTypeHolder = parentds.extendedPropertyTypeHolder;
            tblRefHolder = parentds.tblRefHolder;

        }

        /// <summary>
        /// Uses the same level choice as createRelationForInnerList, but every target row gets a
        /// fresh placeholder child list through CreateEmptyChildList.
        /// </summary>
        private void createRelationForEmtyList(string refName, Type refType, bool isFlatProp, string parentRelationTypeName, BindableEntity parentRow)
        {
            if (!BaseEntityType.Name.EndsWith(parentRelationTypeName))
            {

                string pdsKeyName = relationType.Where(itm => itm.Value.FirstOrDefault().Value.FullName.EndsWith(parentRelationTypeName)).FirstOrDefault().Key;

                var pds = parentRow.GetRelation(pdsKeyName);

                foreach (BindableEntity currentRow in pds)
                {

                    object tEntity = currentRow.Underlay.Entity;
                    EntityRelationTypeAttribute refInfo = new EntityRelationTypeAttribute();
                    refInfo.KeyName = refName;
                    refInfo.ReferenceType = refType;
                    CreateEmptyChildList(currentRow, refInfo, isFlatProp);
                }
            }
            else
            {

                object tEntity = parentRow.Underlay.Entity;
                EntityRelationTypeAttribute refInfo = new EntityRelationTypeAttribute();
                refInfo.KeyName = refName;
                refInfo.ReferenceType = refType;
                CreateEmptyChildList(parentRow, refInfo, isFlatProp);
            }
        }
        /// <summary>
        /// Rows collected as deletions during one GetChanges pass; GetDeleteItems consults it so a
        /// row is not gathered twice, and it is replaced with a new list at the start of each pass
        /// and after each removed top-level row.
        /// </summary>
        System.Collections.Generic.IList<BindableEntity> removeCollectorItms = new System.Collections.Generic.List<BindableEntity>();

        /// <summary>
        /// Static, so a template registered for a DTO type applies to rows of that type in every
        /// DataSource instance.
        /// </summary>
        private static Dictionary<Type, AttributeExtendHandler> externalProperty = new Dictionary<Type, AttributeExtendHandler>();
        private bool hasPivot(BindableEntity tRow1)
        {
            return pivotInfoHolder.Contains(tRow1.Underlay.EntityType);
        }

        /// <summary>
        /// Registers or replaces the extension template for dtoType; rows receive its properties
        /// when SetObjectBind or CreateDefaultPivotCoumns runs for them.
        /// </summary>
        public void IntroduceExtenderProperty(Type dtoType, AttributeExtendHandler ephandler)
        {
            externalProperty[dtoType] = ephandler;
        }

        /// <summary>
        /// With no extension data each row is rebound through SetObjectBind. Otherwise each row
        /// takes the extender provider of the row in extendeData with the same RealObjectId, and
        /// rows without a match get the registered template for their type.
        /// </summary>
        public void AttacheExtenderData(IList<BindableEntity>extendeData)
        {

           if(extendeData == null || extendeData.Count == 0)
           {
               SetObjectBind(this.Items);
           }
           else
           {
             foreach(BindableEntity bindEntity in this.Items )
            {
                // Ids are compared as text, so a long 42 matches a string "42".
                BindableEntity orginalEntity = extendeData.Where(itm => itm.RealObjectId.ToString().Equals(bindEntity.RealObjectId.ToString())).FirstOrDefault();
               if (orginalEntity != null)

                   bindEntity.Extender.Register(orginalEntity.Extender.ExtenderProvider);

                else
                {
                    setExenernalProperty(bindEntity);
                }
            }
           }




        }

        /// <summary>
        /// Gives a row the template properties registered for its entity type; a type with no
        /// template returns early.
        /// </summary>
        private void setExenernalProperty(BindableEntity tRow1)
        {
            var allExp = externalProperty.Where(itm => itm.Key == tRow1.Underlay.EntityType).FirstOrDefault();

            // The default pair returned when nothing matches has a null Key, which signals no
            // template.
            if (allExp.Key == null) 
                return;

            // A new handler is filled with the template's names, types and current values, so each
            // row gets its own handler instead of sharing the template.
            AttributeExtendHandler baseRule = new AttributeExtendHandler();
            foreach (Property pInfo in allExp.Value.AllProperty)
                baseRule.RegisterAttribute(pInfo.Name, pInfo.Type,allExp.Value.ReadValue(pInfo));

            tRow1.Extender.Register(baseRule);


                
        }
        /// <summary>
        /// Runs the external template first for every row, then adds pivot columns only for pivoted
        /// types. Each key of extendedPropertyTypeHolder becomes an Int64 property with value 0.
        /// </summary>
        private void CreateDefaultPivotCoumns(BindableEntity tRow1)
        {
             setExenernalProperty(tRow1);

            if (!hasPivot(tRow1)) return;


            // A provider that already has a property ending in "_RealObject" is left unchanged, so
            // pivot columns are not added a second time.
            if(tRow1.Extender.ExtenderProvider != null)
                if (tRow1.Extender.ExtenderProvider.Properties.Values.Cast<Property>().Where(itm => itm.Name.EndsWith("_RealObject")).Count() > 0)
                    return;


                AttributeExtendHandler tmpA = new AttributeExtendHandler();
        foreach (string key in extendedPropertyTypeHolder.Keys)
        {
                       tmpA.RegisterAttribute(key, typeof(Int64), 0);
        }

           tRow1.Extender.Register(tmpA);

        }
        private void SetDefaultPivotLink(BindableEntity tRow1)
        {
            if (!hasPivot(tRow1)) return;
            if (tRow1.Extender.ExtenderProvider == null)
            {
            }
        }
        #endregion
        #region -- Migrated part --   
        /// <summary>
        /// BindingList wraps the given list rather than copying it, so rows added or removed here
        /// change the caller's list too.
        /// </summary>
        public DataSource(System.Collections.Generic.IList<BindableEntity> list, DataSource parentds)
            : base(list)
        {
            ParentDS = parentds; 
            SetPivotValues2(parentds);
            if (list.Count == 0)
            {
                AddNewCore(EntityState.Temporary);
            }
            else
            {
                // These flags are what let bound grids add, edit and delete rows.
                AllowNew = true;
                AllowEdit = true;
                AllowRemove = true;
                RaiseListChangedEvents = true;

                if (list.Count != 0)
                {
                    Validate(list);
                    SetObjectBind(list);

                }

                // The base entity type is taken from the first row, and the rows also seed
                // _originalList so later filters start from them.
                _baseEntityType = list[0].Underlay.EntityType;
                _originalList.AddRange(list);
                _dataSourceFilter = new MelroVanFilter();
            }
        }
        public static void Validate(IList<BindableEntity> list)
        {
        }

        /// <summary>
        /// Builds a child list holding one Temporary placeholder of entityType. ParentEntity is set
        /// before AddNewCore so the placeholder's foreign key receives the parent's RealObjectId,
        /// which needs a tblRefHolder entry for entityType shared from parentds.
        /// </summary>
        public DataSource(System.Type entityType, BindableEntity parent, DataSource parentds)
            : base(new System.Collections.Generic.List<BindableEntity>())
        {
            ParentDS = parentds;
            SetPivotValues2(parentds);
            _baseEntityType = entityType;
            ParentEntity = parent;
            BindableEntity e = (BindableEntity)AddNewCore(EntityState.Temporary);

            IList<BindableEntity> lst = new List<BindableEntity>();
            lst.Add(e);

            if (lst.Count != 0)
            {
                AllowNew = true;
                AllowEdit = true;
                AllowRemove = true;
                RaiseListChangedEvents = true;


                SetObjectBind(lst);

            }
            _originalList.AddRange(lst);

            SetObjectBind(lst);

        }

        /// <summary>
        /// The entity type is passed in, so an empty list can still receive a placeholder. Because
        /// BindingList wraps the list, the placeholder added by AddNewCore raises list.Count to 1
        /// and the second condition then holds as well.
        /// </summary>
        public DataSource(System.Collections.Generic.IList<BindableEntity> list, System.Type entityType, DataSource parentds)
            : base(list)
        {
            ParentDS = parentds;
            SetPivotValues2(parentds);
            _baseEntityType = entityType;
            if (list.Count == 0)
            {
                AddNewCore(EntityState.Temporary);
            }
            if (list.Count != 0)
            {
                AllowNew = true;
                AllowEdit = true;
                AllowRemove = true;
                RaiseListChangedEvents = true;


                SetObjectBind(list);

            }
            _originalList.AddRange(list);
            SetObjectBind(list);
            _dataSourceFilter = new MelroVanFilter();

        }
        /// <summary>
        /// Prepares rows for this source: subscribes them to item_PropertyChanged, writes the
        /// back-reference field and applies the external property template. Each call adds another
        /// subscription for a row already bound.
        /// </summary>
        private void SetObjectBind(IList<BindableEntity> list)
        {
            foreach (BindableEntity tRow1 in list)
            {
                tRow1.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);


                object t1 = tRow1.Underlay.Entity;
                System.Type t1Type = t1.GetType();

                t1Type.GetField("BindableEntity").SetValue(t1, tRow1);


                setExenernalProperty(tRow1);
            }


        }
        #region "   Helpers   "

        /// <summary>
        /// Adds a placeholder child list without replacing an existing relation property.
        /// </summary>
        public void CreateEmptyChildList(BindableEntity entity, EntityRelationTypeAttribute refInfo, bool isFlatProp)
        {

            CreateEmptyChildList(entity, refInfo, false, isFlatProp);

        }
        
        /// <summary>
        /// Creates one Temporary row of refInfo.ReferenceType, links it to entity through the
        /// foreign key and wraps it in a child source sharing relationType. AddingRecord is raised
        /// for the placeholder before it is attached.
        /// </summary>
        private void CreateEmptyChildList(BindableEntity entity, EntityRelationTypeAttribute refInfo, bool replaceRelation, bool isFlatProp)
        {
            ArrayList lst = new ArrayList();
            // The reference type needs a public parameterless constructor and a writable Key
            // property.
            object t = Activator.CreateInstance(refInfo.ReferenceType);
            t.GetType().GetProperty("Key").SetValue(t, Identity.Instance.Key, null);
            lst.Add((Object)t);

            IList<BindableEntity> tmpDictLst = BindableEntity.CreateList(lst.ToArray());

            foreach (BindableEntity dRow in tmpDictLst)
            {
                dRow.Underlay.Entity.GetType().GetField("BindableEntity").SetValue(dRow.Underlay.Entity, dRow);
                // Foreign key name comes from tblRefHolder, so the child type must be registered
                // there.
                dRow.SetPropertyValue(tblRefHolder[dRow.Underlay.EntityType.FullName].ToString(), entity.RealObjectId);
                dRow.RowState = EntityState.Temporary;

                CreateDefaultPivotCoumns(dRow);
                OnAddingRecord(dRow);
            }

            DataSource dr = new DataSource(tmpDictLst, this);
            dr.ParentEntity = entity;
            dr.relationType = relationType;


            // Check if must be replaced
            string kName = "lnk" + (refInfo.KeyName.StartsWith("lnk") ? refInfo.KeyName.Substring(3, refInfo.KeyName.Length - 3) : refInfo.KeyName).ToString();

            // The property name always carries one "lnk" prefix: KeyName "Items" becomes
            // "lnkItems" and "lnkItems" stays "lnkItems". With isFlatProp the property is set to
            // null as an Int64 and the child list built above is not attached; otherwise the list
            // is attached, replacing an existing property only when replaceRelation is set.
            if (isFlatProp)
            {
                EditRelation(entity, kName, null, isFlatProp ? typeof(Int64) : typeof(DataSource));
            }
            else
            {
                if (replaceRelation)
                    EditRelation(entity, kName, dr, isFlatProp ? typeof(Int64) : typeof(DataSource));
                else AddRelation(entity, kName, dr, isFlatProp ? typeof(Int64) : typeof(DataSource));
            }
        }
        /// <summary>
        /// Registers refKeyName as the foreign key of refType and records a relation keyed by
        /// refKeyName and owned by the base entity type, without building any child list. Both
        /// registrations keep an earlier entry with the same key.
        /// </summary>
        public void InitializeRefrence(string refName, string refKeyName, System.Type refType)
        {
            KeyName = refKeyName;

            if (!tblRefHolder.ContainsKey(refType.FullName))
                tblRefHolder.Add(refType.FullName, refKeyName);

            if (!relationType.ContainsKey(refKeyName))
            {
                Dictionary<string, Type> tmpRef = new Dictionary<string, Type>();
                tmpRef.Add(_baseEntityType.Name, refType);
                relationType.Add(refKeyName, tmpRef);
            }

        }
        
        /// <summary>
        /// Registers a new extension handler holding one property; a row without an Extender is
        /// left untouched.
        /// </summary>
        private void AddRelation(BindableEntity entity, string name, object value, Type propType)
        {
            if (entity.Extender == null) return;


            AttributeExtendHandler tmpA = new AttributeExtendHandler();

            tmpA.RegisterAttribute(name, propType, value);
            entity.Extender.Register(tmpA);


        }
        /// <summary>
        /// Overwrites the property when the row already has one of that name, otherwise registers
        /// it like AddRelation.
        /// </summary>
        private void EditRelation(BindableEntity entity, string name, object value, Type propType)
        {
            if (entity.Extender != null)
            {
                TrackableProperty prop = entity.Properties.Values.Cast<TrackableProperty>().Where(p => p.Name == name).FirstOrDefault();
                if (prop != null)
                {
                    // RowState is saved and restored around the write, with change tracking off,
                    // so replacing a relation does not mark the row edited.
                    EntityState state = entity.RowState;
                    entity.IgnorePropertyChange = true;
                    entity.SetPropertyValue(name, value);
                    entity.RowState = state;
                    entity.IgnorePropertyChange = false;
                    return;
                }
            }
            AttributeExtendHandler tmpA = new AttributeExtendHandler();

            tmpA.RegisterAttribute(name, propType, value);
            entity.Extender.Register(tmpA);
        }

        /// <summary>
        /// Clear then inserted item tha dont have ID. so it is temporaly and not still inserted
        /// </summary>
        private int removeTemporaryItems()
        {
            // Removes Temporary rows from Items only; they stay in _originalList and no
            // ListChanged event is raised. The count returned lets InsertItem shift its index.
            System.Collections.Generic.List<BindableEntity> temporaryItems = this.Items.Where(itm => itm.RowState == EntityState.Temporary).ToList();
            int tempCount = temporaryItems.Count;
            for (int t = 0; t < tempCount; t++)
            {
                this.Items.Remove(temporaryItems[t]);
            }
            return tempCount;
        }

        #endregion
        /// <summary>
        /// Makes the debugger step over this method. Creates a row of the base type, links it to
        /// ParentEntity, gives it placeholder child lists and adds it through base.Add, which runs
        /// the InsertItem override.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private object AddNewCore(EntityState entityState)
        {
            BindableEntity boEntity = null;

            // The base entity type must have a public parameterless constructor and a writable Key
            // property.
            object t = Activator.CreateInstance(_baseEntityType);
            t.GetType().GetProperty("Key").SetValue(t, Identity.Instance.Key, null);

            boEntity = new BindableEntity(t);

            boEntity.Underlay.Entity.GetType().GetField("BindableEntity").SetValue(boEntity.Underlay.Entity, boEntity); 


            //now add extender prop rule hender to bindable item'
            CreateDefaultPivotCoumns(boEntity);

            // Child lists write the owner's RealObjectId into the new row's foreign key; top-level
            // lists have no ParentEntity and skip this.
            if (ParentEntity != null)
                boEntity.SetPropertyValue(tblRefHolder[boEntity.Underlay.EntityType.FullName].ToString(), ParentEntity.RealObjectId);


            boEntity.RowState = entityState;

            // Relations are injected before the row is added; InsertItem calls InjectRelation
            // again but skips relations the row already has.
            InjectRelation(boEntity);
            emptyInject = false;

            IList<BindableEntity> t1 = new List<BindableEntity>();
            t1.Add(boEntity);

            SetObjectBind(t1);

            OnAddingRecord(boEntity);
            base.Add(boEntity);
            // Written again after base.Add, which runs InsertItem and BeginEdit, so the row ends
            // with the requested state.
            boEntity.RowState = entityState;

            return boEntity;
        }
        /// <summary>
        /// Gives a row a placeholder child list for each relation owned by its type that it does
        /// not have yet. Each placeholder gets its own relations too, but only one level down: for
        /// Order, Line and Detail relations, a new Order gets a Line placeholder, that placeholder
        /// gets a Detail placeholder, and the Detail placeholder gets nothing further.
        /// </summary>
        private void InjectRelation(BindableEntity obj)
        {
           IList<string>keyList = new List<string>();
            
            // Owner names are compared with the entity type's short Name, not its full name.
            foreach (string st in relationType.Keys)
            {
                KeyValuePair<string, Type> stV1 = relationType[st].FirstOrDefault();
                if (stV1.Key == obj.Underlay.EntityType.Name)
                 {   keyList.Add(st);}
            }


            foreach (string refName in keyList)
            {
                if (obj.GetProperty(refName) != null) //has value
                    continue;

                IList<BindableEntity> tmpDictLst = new List<BindableEntity>();
                Dictionary<string, Type> refType = relationType[refName];

                // The child type comes from the relation definition and needs a public
                // parameterless constructor and a writable Key property.
                object t = Activator.CreateInstance(refType.FirstOrDefault().Value);
                t.GetType().GetProperty("Key").SetValue(t, Identity.Instance.Key, null);

                ArrayList tmplst = new ArrayList();
                tmplst.Add((Object)t);
                tmpDictLst = BindableEntity.CreateList(tmplst.ToArray());

                foreach (BindableEntity dRow in tmpDictLst)
                {
                    dRow.Underlay.Entity.GetType().GetField("BindableEntity").SetValue(dRow.Underlay.Entity, dRow);
                    dRow.SetPropertyValue(tblRefHolder[dRow.Underlay.EntityType.FullName].ToString(), obj.RealObjectId);
                    CreateDefaultPivotCoumns(dRow);
                    dRow.RowState = EntityState.Temporary;

                    // emptyInject is set for the nested call and cleared right after, which is
                    // what stops the recursion at one extra level.
                    if (!emptyInject)
                    {
                        emptyInject = true;
                        InjectRelation(dRow);
                        emptyInject = false;
                    }

                }

                // Each placeholder list shares relationType with this source so deeper relations
                // stay visible.
                DataSource dr = new DataSource(tmpDictLst, this);
                dr.ParentEntity = obj;
                dr.relationType = relationType;

                AddRelation(obj, refName, dr, typeof(DataSource));

            }
        }

        /// <summary>
        /// Called by BindingList.AddNew, so rows added from a bound grid start as New.
        /// </summary>
        protected override object AddNewCore()
        {
            return AddNewCore(EntityState.New);
        }

        /// <summary>
        /// Temporary placeholder rows are dropped before the real row goes in, so the insert index
        /// is moved back by how many were removed. Example: index 3 with one placeholder removed
        /// inserts at 2. _originalList uses the unadjusted index, or its end when that is shorter.
        /// </summary>
        protected override void InsertItem(int index, BindableEntity item)
        {
            int removedCount = removeTemporaryItems();
            CreateDefaultPivotCoumns(item);
            base.InsertItem(index - removedCount, item);
            _originalList.Insert(Math.Min(index, _originalList.Count), item);
            // Rows added through Add rather than AddNewCore receive their placeholder child lists
            // here.
            InjectRelation(item);
            emptyInject = false;
            ((IEditableObject)item).BeginEdit();
            // Recorded so CancelNew knows which row to drop and EndNew knows when the pending row
            // is committed.
            lastPosNew = index - removedCount;
            OnRecordAdded(item);
            lastNewPosition = index - removedCount;
        }

        /// <summary>
        /// Drops the pending new row: it is taken out of _originalList and, when itemIndex matches
        /// the pending index, removed through RemoveItem; otherwise BindingList's own cancel runs
        /// for the pending index.
        /// </summary>
        public override void CancelNew(int itemIndex)
        {
            if (lastPosNew >= 0)
                _originalList.Remove(this.Items[lastPosNew]);
            if (lastPosNew >= 0 && lastPosNew == itemIndex)
            {
                RemoveItem(lastPosNew);
            }
            else
                base.CancelNew(lastPosNew);
            lastPosNew = -1;
        }

        /// <summary>
        /// Ends the edit of a new row; the pending index is cleared only when the committed row is
        /// the pending one.
        /// </summary>
        public override void EndNew(int itemIndex)
        {
            base.EndNew(itemIndex);
            if (itemIndex == lastPosNew)
                lastPosNew = -1;
        }

        /// <summary>
        /// Rows never saved (Temporary or New) are dropped outright. Saved rows (Original or
        /// Modified) are marked Deleted with their saved descendants one level down and kept in
        /// RemovedItems for GetChanges and RejectChanges. A row in any other state stays in the
        /// list.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            Type objType = null;
            if (this.Items.Count > 0)
            {
                BindableEntity removing = this.Items[index];
                objType = removing.Underlay.EntityType;
                if (removing.RowState == EntityState.Temporary || removing.RowState == EntityState.New)
                {
                    _originalList.Remove(removing);
                    base.RemoveItem(index);
                }
                else if (removing.RowState == EntityState.Original || removing.RowState == EntityState.Modified)
                {
                    // Child rows that were never saved are skipped, since they have nothing to
                    // delete in storage.
                    removing.RowState = EntityState.Deleted;
                    foreach (string rel in relationType.Keys)
                    {
                        DataSource ds = removing.GetPropertyValue(rel) as DataSource;
                        if (ds != null)
                        {
                            for (int i = ds.Items.Count - 1; i >= 0; i--)
                            {
                                if (ds.Items[i].RowState != EntityState.Temporary && ds.Items[i].RowState != EntityState.New)
                                    ds.Items[i].RowState = EntityState.Deleted;
                            }
                        }
                    }
                    RemovedItems.Add(removing);
                    _originalList.Remove(removing);
                    base.RemoveItem(index);
                }
            }

            // A list is never left empty: a top-level list gets a Temporary row through
            // AddNewCore, and a child list gets one built here with its foreign key set to
            // ParentEntity.
            if (this.Items.Count == 0)
            {
                if (ParentEntity == null)
                    AddNewCore(EntityState.Temporary);
                else
                {
                    // The relation is found by the removed row's child type full name; the
                    // placeholder is built from the same type.
                    KeyValuePair<string, Dictionary<string, Type>> relation = relationType.Where(ss => ss.Value.Values.FirstOrDefault().FullName == objType.FullName).FirstOrDefault();
                    EntityRelationTypeAttribute refInfo = new EntityRelationTypeAttribute();
                    refInfo.KeyName = relation.Key;
                    refInfo.ReferenceType = objType;

                    object t = Activator.CreateInstance(objType);
                    t.GetType().GetProperty("Key").SetValue(t, Identity.Instance.Key, null);

                    ArrayList tmplst = new ArrayList();
                    tmplst.Add((Object)t);

                    IList<BindableEntity> ch = BindableEntity.CreateList(tmplst.ToArray());
                    BindableEntity newRow = ch[0];
                    newRow.Underlay.Entity.GetType().GetField("BindableEntity").SetValue(newRow.Underlay.Entity, newRow);
                    newRow.SetPropertyValue(tblRefHolder[objType.FullName].ToString(), ParentEntity.RealObjectId);
                    newRow.RowState = EntityState.Temporary;
                    CreateDefaultPivotCoumns(newRow);
                    InjectRelation(newRow);
                    // Added to Items directly, so InsertItem does not run; the Reset below
                    // announces it.
                    this.Items.Add(newRow);
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
                }
            }
        }

        protected void OnAddingRecord(object aObject)
        {
            if (AddingRecord != null)
                AddingRecord(this, new AddingNewEventArgs(aObject));
        }

        protected void OnRecordAdded(object aObject)
        {
            if (RecordAdded != null)
                RecordAdded(this, new RecordAddedEventArgs(aObject));
        }

        /// <summary>
        /// Clears validation errors depth-first: child lists first, then the row's
        /// ValidatetionErroreList property is set to null.
        /// </summary>
        public void ClearError()
        {
            foreach (BindableEntity b in this.Items)
            {
                foreach (string rel in relationType.Keys)
                {
                    DataSource ds = b.GetPropertyValue(rel) as DataSource;
                    if(ds != null)
                    {
                        ds.ClearError();

                    }
                }
                b.SetPropertyValue("ValidatetionErroreList", null);
            }
        }
        /// <summary>
        /// Settles the whole tree after a save. Child rows marked Deleted are switched to New
        /// before removal, so RemoveItem drops them outright instead of queuing them in
        /// RemovedItems again. Then each child list accepts its own changes and clears its
        /// RemovedItems.
        /// </summary>
        public void AcceptChanges()
        {

            foreach (BindableEntity b in this.Items)
            {

                foreach (string rel in relationType.Keys)
                {
                    DataSource ds = b.GetPropertyValue(rel) as DataSource;
                    if (ds != null)
                    {

                        var dsRem = ds.Items.Where(rt => rt.RowState == EntityState.Deleted).Select(rt => rt).ToList();
                        if (dsRem.Any())
                        {
                            foreach (var v in dsRem)
                            {
                                // A child list emptied this way gets a new Temporary placeholder
                                // from RemoveItem.
                                v.RowState = EntityState.New;
                                ds.Remove(v);
                            }
                        }


                        ds.AcceptChanges();

                        ds.RemovedItems.Clear();
                    }
                }

                // Placeholders are not accepted, so they stay Temporary and out of GetChanges.
                if (b.RowState != EntityState.Temporary)
                    b.AcceptChange();

                // Extended linked items are accepted as well, and their state properties reset to
                // -1.
                setAcceptExtendedItem(b);
            }
            RemovedItems.Clear();
        }

        public IList<string> RelationNames
        {
            get
            {
                if (this.relationType == null) return new List<String>();
                return this.relationType.Keys.ToList();

            }
        }


        IList<BindableEntity> RemovedItems = new System.Collections.Generic.List<BindableEntity>();
        /// <summary>
        /// Undoes edits across the tree. Removed rows are put back first (through InsertItem, which
        /// also drops any placeholders), then rows are walked from the end so removing New rows
        /// does not shift the rows still to be visited.
        /// </summary>
        public void RejectChanges()
        {
            foreach (BindableEntity removed in RemovedItems)
                base.Add(removed);



            RemovedItems.Clear();




            for (int i = this.Items.Count - 1; i >= 0; i--)
            {
                BindableEntity b = this.Items[i];
                foreach (string rel in relationType.Keys)
                {
                    DataSource ds = b.GetPropertyValue(rel) as DataSource;
                    if (ds != null)
                    {
                        ds.RejectChanges();
                    }
                }
                // New rows are removed; Modified and Deleted rows, including the ones just put
                // back, are reverted through RejectChange.
                if (b.RowState == EntityState.New)
                {
                    base.Remove(b);
                    setRejectExtendedItem(b);
                }
                else if (b.RowState == EntityState.Modified || b.RowState == EntityState.Deleted)
                {
                    b.RejectChange();
                    setRejectExtendedItem(b);
                }
            }
        }
        /// <summary>
        /// For each extended property named like "X3_RealObject", the state property is
        /// "StateExtend_" plus the single character before "_RealObject", here "StateExtend_3". The
        /// linked row is rejected when it is a BindableEntity, and its state is set to -1.
        /// </summary>
        public void setRejectExtendedItem(BindableEntity currObject)
        {
            if (currObject.Extender == null) return;
            if (currObject.Extender.ExtenderProvider == null) return;
            foreach (Property tmpr in currObject.Extender.ExtenderProvider.Properties.Values)
            {

                if (!tmpr.Name.ToString().EndsWith("_RealObject")) continue;
                string stateName = "StateExtend_" + tmpr.Name.ToString().Substring(tmpr.Name.Length - 12, 1);
                //Code for reject of data
                Property pr1 = currObject.Extender.ExtenderProvider.Properties[stateName] as Property;

                Property pr2 = currObject.Extender.ExtenderProvider.Properties[tmpr.Name] as Property;
                object extData = currObject.Extender.ExtenderProvider.ReadValue(pr2);


                BindableEntity tmpDs = extData as BindableEntity;
                if (tmpDs != null)
                    tmpDs.RejectChange();

                currObject.Extender.ExtenderProvider.WriteValue(pr1, -1);
            }
        }

        /// <summary>
        /// Same walk as setRejectExtendedItem but accepts the linked row; the value is cast
        /// directly, so each such property must hold a BindableEntity or null.
        /// </summary>
        public void setAcceptExtendedItem(BindableEntity currObject)
        {
            if (currObject.Extender == null) return;
            if (currObject.Extender.ExtenderProvider == null) return;
            foreach (Property tmpr in currObject.Extender.ExtenderProvider.Properties.Values)
            {

                if (!tmpr.Name.ToString().EndsWith("_RealObject")) continue;
                string stateName = "StateExtend_" + tmpr.Name.ToString().Substring(tmpr.Name.Length - 12, 1);
                Property pr1 = currObject.Extender.ExtenderProvider.Properties[stateName] as Property;

                Property pr2 = currObject.Extender.ExtenderProvider.Properties[tmpr.Name] as Property;
                object extData = currObject.Extender.ExtenderProvider.ReadValue(pr2);


                BindableEntity tmpDs = (BindableEntity)extData;
                if (tmpDs != null)
                    tmpDs.AcceptChange();

                currObject.Extender.ExtenderProvider.WriteValue(pr1,-1);
            }
        }

        private void senderHasPivot(object sender, PropertyReadingValueEventArgs e)
        {
        }

        #region Extenr Section
        /// <summary>
        /// Collects linked rows whose state is -1 or 2 into removeCollectorItms; the state value's
        /// text must parse as an int.
        /// </summary>
        public void AddExtendedRemovedItem(PersistenceBox pbox, BindableEntity currObject, EntityState state)
        {

            if (currObject.Extender == null) return;
            if (currObject.Extender.ExtenderProvider == null) return;
            foreach (Property tmpr in currObject.Extender.ExtenderProvider.Properties.Values)
            {

                if (!tmpr.Name.ToString().EndsWith("_RealObject")) continue;


                string stateName = "StateExtend_" + tmpr.Name.ToString().Substring(tmpr.Name.Length - 12, 1);

                Property pr1 = currObject.Extender.ExtenderProvider.Properties[stateName] as Property;

                Property pr2 = currObject.Extender.ExtenderProvider.Properties[tmpr.Name] as Property;
                BindableEntity  extData = (BindableEntity)currObject.Extender.ExtenderProvider.ReadValue(pr2);

                int extState = int.Parse(currObject.Extender.ExtenderProvider.ReadValue(pr1).ToString());
               
                if (extState == -1 || extState == 2)
                    removeCollectorItms.Add(extData); 
            }
 
        }
        /// <summary>
        /// Same state test as AddExtendedRemovedItem, but the linked entity goes into the box's
        /// removal list; each such property must hold a BindableEntity.
        /// </summary>
        public void getExtendedRemovedItem(PersistenceBox pbox, BindableEntity currObject, EntityState state)
        {

            if (currObject.Extender == null) return;
            if (currObject.Extender.ExtenderProvider == null) return;
            foreach (Property tmpr in currObject.Extender.ExtenderProvider.Properties.Values)
            {

                if (!tmpr.Name.ToString().EndsWith("_RealObject")) continue;


                string stateName = "StateExtend_" + tmpr.Name.ToString().Substring(tmpr.Name.Length - 12, 1);

                Property pr1 = currObject.Extender.ExtenderProvider.Properties[stateName] as Property;

                Property pr2 = currObject.Extender.ExtenderProvider.Properties[tmpr.Name] as Property;
                BindableEntity extData = (BindableEntity)currObject.Extender.ExtenderProvider.ReadValue(pr2);

                int extState = int.Parse(currObject.Extender.ExtenderProvider.ReadValue(pr1).ToString());

 
                if (extState == -1 || extState == 2)
                    pbox.AddRemoveEntity(extData.Underlay.Entity);
            }
           
        }
        /// <summary>
        /// Adds linked extended rows to the box by their state value: 1 adds a new entity, 2 a
        /// modified one, and 3 collects it for removal. Properties without a linked row are
        /// skipped.
        /// </summary>
        private void AddExtendedItem(PersistenceBox pbox, BindableEntity currObject, EntityState state)
        {

            if (currObject.Extender == null) return;
            if (currObject.Extender.ExtenderProvider == null) return;
            foreach (Property tmpr in currObject.Extender.ExtenderProvider.Properties.Values)
            {

                if (!tmpr.Name.ToString().EndsWith("_RealObject")) continue;


                string stateName = "StateExtend_" + tmpr.Name.ToString().Substring(tmpr.Name.Length - 12, 1);

                Property pr1 = currObject.Extender.ExtenderProvider.Properties[stateName] as Property;

                Property pr2 = currObject.Extender.ExtenderProvider.Properties[tmpr.Name] as Property;
                object extData = currObject.Extender.ExtenderProvider.ReadValue(pr2);
                
                if (extData == null)
                {
                    continue;
                }

                object extEntityData = ((BindableEntity)extData).Underlay.Entity;


                // Equals against the int literal only matches a state stored as a boxed int; a
                // long 1 would not match.
                if (currObject.Extender.ExtenderProvider.ReadValue(pr1).Equals(1))
                {
                    object pValue =  extEntityData.GetType().GetProperty(pivotTargetColumn).GetValue(extEntityData, null);

                    // A new pivot cell is saved only when its target column has a value other than
                    // "0": a cell holding 5 is added, one holding 0 or null is not.
                    if (pValue != null  && pValue.ToString()!= "0" ) pbox.AddNewEntity(extEntityData);

                    
                }

                if (currObject.Extender.ExtenderProvider.ReadValue(pr1).Equals(2))
                {
                        pbox.AddModifyEntity(extEntityData);
                }

                if (currObject.Extender.ExtenderProvider.ReadValue(pr1).Equals(3))
                {
                    removeCollectorItms.Add((BindableEntity)extData);
                }

            }
        }
        #endregion
        /// <summary>
        /// Builds one PersistenceBox per top-level row that has changes. New rows contribute
        /// themselves, their new descendants, changed descendants and removals in their child
        /// lists; Modified rows contribute themselves plus the same descendant changes; Original
        /// rows contribute only descendant changes. Each top-level removed row then gets its own
        /// box.
        /// </summary>
        public PersistencePakage GetChanges()
        {

            PersistencePakage changes = new PersistencePakage();
            // A fresh collector per pass keeps deletions gathered in an earlier pass out of this
            // one.
            removeCollectorItms = new System.Collections.Generic.List<BindableEntity>();



            foreach (BindableEntity currObject in this.Items)
            {
                // Each box validates through the package, so all boxes share one Validate handler.
                if (currObject.RowState == EntityState.New)
                {
                    PersistenceBox pbox = new PersistenceBox();
                    pbox.Validate = new PersistenceBox.PakageValidateEventHandler(changes.Validate);
                    pbox.AddNewEntity(currObject.Underlay.Entity);


                    AddExtendedItem(pbox, currObject, EntityState.New);

                    IList<object> tmpItmLst = new List<object>();
                    getDirectNewItem(pbox, currObject, true);
                    getInDirectModifyItem(this,pbox, currObject, true);

                    foreach (string rel in relationType.Keys)
                    {
                        DataSource ds = currObject.GetPropertyValue(rel) as DataSource;
                        if (ds != null)
                        {


                            foreach (BindableEntity rmv in ds.RemovedItems)
                            {
                                var tmprmvItems = GetDeleteItems(pbox, ds, rmv);
                                foreach (BindableEntity tmprItm in tmprmvItems)
                                {

                                    getExtendedRemovedItem(pbox, tmprItm, EntityState.Deleted);
                                    pbox.AddRemoveEntity(tmprItm.Underlay.Entity);
                                }
                            }
                        }
                    }




                    changes.AddBox(pbox);
                }
                else if (currObject.RowState == EntityState.Modified)
                {
                    PersistenceBox pbox = new PersistenceBox();
                    pbox.Validate = new PersistenceBox.PakageValidateEventHandler(changes.Validate);
                    pbox.AddModifyEntity(currObject.Underlay.Entity);

                    AddExtendedItem(pbox, currObject, EntityState.Modified);
                                                                                             
                    getInDirectModifyItem(this, pbox, currObject, true);

                    foreach (string rel in relationType.Keys)
                    {

                        DataSource ds = currObject.GetPropertyValue(rel) as DataSource;
                        if (ds != null)
                        {
                            foreach (BindableEntity rmv in ds.RemovedItems)
                            {
                                var tmprmvItems = GetDeleteItems(pbox, ds, rmv);
                                foreach (BindableEntity tmprItm in tmprmvItems)
                                {
                                    getExtendedRemovedItem(pbox, tmprItm, EntityState.Deleted);
                                    pbox.AddRemoveEntity(tmprItm.Underlay.Entity);
                                }
                            }
                        }
                    }

                    changes.AddBox(pbox);
                    continue;
                }
                else if (currObject.RowState == EntityState.Original)
                {
                    PersistenceBox pbox = new PersistenceBox();
                    pbox.Validate = new PersistenceBox.PakageValidateEventHandler(changes.Validate);

                    foreach (string rel in relationType.Keys)
                    {
                        DataSource ds = currObject.GetPropertyValue(rel) as DataSource;

                        if (ds != null)
                        {
                            foreach (BindableEntity Ch in ds.Items)
                            {
                                getInDirectModifyItem(ds, pbox, Ch, false);
                            }


                            foreach (BindableEntity rmv in ds.RemovedItems)
                            {
                                var tmprmvItems = GetDeleteItems(pbox, ds, rmv);
                                foreach (BindableEntity tmprItm in tmprmvItems)
                                {
                                    getExtendedRemovedItem(pbox, tmprItm, EntityState.Deleted);
                                    pbox.AddRemoveEntity(tmprItm.Underlay.Entity);
                                }

                 
                            }
                        }
                    }

                    // Keeps the box when it holds any new, modified or deleted entity; an
                    // unchanged row with unchanged children adds nothing.
                    if (!(pbox.NewEnities.Count <= 0 && pbox.ModifyEnities.Count <= 0) || pbox.DeletedEnities.Count > 0)
                        changes.AddBox(pbox);
                }

            }
            // Removed top-level rows are handled after the list walk, each with a fresh collector
            // so deletions of one do not suppress another.
            foreach (BindableEntity removeObject in RemovedItems)
            {
                PersistenceBox rmBox = getDirectRemoveItem(removeObject);
                changes.AddBox(rmBox);
                removeCollectorItms = new System.Collections.Generic.List<BindableEntity>();

            }

            return changes;
        }



        /// <summary>
        /// Adds a row and its descendants to the box by state. With IsOrginal set, the row itself
        /// is not added and only its child lists are walked; otherwise Modified and New rows are
        /// added, Original rows add only extended items, and Deleted rows are removed after their
        /// children.
        /// </summary>
        private void getInDirectModifyItem(DataSource dsRef1, PersistenceBox pbox, BindableEntity currObject, bool IsOrginal)
        {


            if (!IsOrginal)
            {
                if (currObject.RowState == EntityState.Modified || currObject.RowState == EntityState.New)
                {
                    if (currObject.RowState == EntityState.Modified)
                    {
                        pbox.AddModifyEntity(currObject.Underlay.Entity);
                        AddExtendedItem(pbox, currObject, EntityState.Modified);
                    }
                    else
                    {
                        pbox.AddNewEntity(currObject.Underlay.Entity);
                        AddExtendedItem(pbox, currObject, EntityState.New);
                    }
                    foreach (string rel in dsRef1.relationType.Keys)
                    {

                        DataSource ds = currObject.GetPropertyValue(rel) as DataSource;
                        if (ds != null)
                        {

                            foreach (BindableEntity cds in ds.Items)
                            {
                                getInDirectModifyItem(ds,pbox, cds, false);
                            }
                        }
                    }
                    
                }
                else if (currObject.RowState == EntityState.Deleted)
                {


                    // Children of a deleted row are visited before the row itself is queued for
                    // removal, so storage sees child deletions ahead of the parent's.
                    foreach (string rel in dsRef1.relationType.Keys)
                    {
                        DataSource ds = currObject.GetPropertyValue(rel) as DataSource;
                        if (ds != null)
                        {
                            foreach (BindableEntity cds in ds.Items)
                            {

                                getInDirectModifyItem(ds, pbox, cds, false);
                            }
                        }
                    }

                    pbox.AddRemoveEntity(currObject.Underlay.Entity);

                }
                else if (currObject.RowState == EntityState.Original)
                {
                    
                    AddExtendedItem(pbox, currObject, EntityState.Modified);
                    foreach (string rel in dsRef1.relationType.Keys)
                    {
                        DataSource ds = currObject.GetPropertyValue(rel) as DataSource;
                        if (ds != null)
                        {
                            foreach (BindableEntity cds in ds.Items)
                            {

                                getInDirectModifyItem(ds, pbox, cds, false);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (string rel in relationType.Keys)
                {
                    DataSource ds = currObject.GetPropertyValue(rel) as DataSource;
                    if (ds != null)
                    {
                        foreach (BindableEntity cds in ds.Items)
                        {

                            getInDirectModifyItem(ds, pbox, cds, false);
                        }
                    }
                }


                foreach (string rel in dsRef1.relationType.Keys)
                {
                    DataSource ds = currObject.GetPropertyValue(rel) as DataSource;
                    if (ds != null)
                    {
                        foreach (BindableEntity cds in ds.Items)
                        {

                            getInDirectModifyItem(ds, pbox, cds, false);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Adds New rows from the child lists of currObject, recursing through each child source;
        /// the starting row itself is skipped when IsOrginal is set. Extended items are added for
        /// every child row visited, whatever its state.
        /// </summary>
        private void getDirectNewItem(PersistenceBox pbox, BindableEntity currObject,bool IsOrginal)
        {


            //nonetity inserted by inheritance relation
            if (!IsOrginal)
                if (currObject.RowState == EntityState.New)
                    pbox.AddNewEntity(currObject.Underlay.Entity);

            foreach (string rel in relationType.Keys)
            {

                DataSource ds = currObject.GetPropertyValue(rel) as DataSource;
                if (ds != null)
                    foreach (BindableEntity cds in ds.Items)
                    {
                        ds.getDirectNewItem(pbox, cds, false);
                        AddExtendedItem(pbox, cds, EntityState.New);
                    }
            }

        }

        /// <summary>
        /// Produces the removal box for one removed top-level row: the row and its saved
        /// descendants, each followed by its extended linked items.
        /// </summary>
        public PersistenceBox getDirectRemoveItem(BindableEntity currObject)
        {
            removeCollectorItms = new System.Collections.Generic.List<BindableEntity>();
            PersistenceBox pbox = new PersistenceBox();
            var tmpRmvItem = GetDeleteItems(pbox, this, currObject);
            if (tmpRmvItem.Count > 0)
            {
                for (int e = 0; e < tmpRmvItem.Count; e++)
                {
                    pbox.AddRemoveEntity(tmpRmvItem[e].Underlay.Entity);

                    AddExtendedRemovedItem(pbox, tmpRmvItem[e], EntityState.Deleted);

                }


            }
 
            return pbox;
        }

        /// <summary>
        /// Gathers a Deleted row and its saved descendants into removeCollectorItms, marking those
        /// descendants Deleted on the way; descendants are collected before the row, so children
        /// precede parents. A row that is not Deleted, or already collected, contributes only the
        /// rows in its child lists' RemovedItems. The shared collector is returned.
        /// </summary>
        private IList<BindableEntity> GetDeleteItems(PersistenceBox pbox, DataSource dataSource, BindableEntity currObject)
        {
            if (currObject == null) return null;

            if (currObject.RowState == EntityState.Deleted && !removeCollectorItms.Contains(currObject))
            {
                foreach (string rel in dataSource.relationType.Keys)
                {
                    DataSource ds = currObject.GetPropertyValue(rel) as DataSource;
                    if (ds != null)
                    {
                        foreach (BindableEntity child in ds.Items)
                        {
                            if (child.RowState != EntityState.Temporary && child.RowState != EntityState.New)
                            {
                                child.RowState = EntityState.Deleted;
                                GetDeleteItems(pbox, ds, child);
                                AddExtendedRemovedItem(pbox, child, EntityState.Deleted);
                                removeCollectorItms.Add(child);
                            }
                        }
                    }
                }
                AddExtendedRemovedItem(pbox, currObject, EntityState.Deleted);
                removeCollectorItms.Add(currObject);
            }
            else
            {
                foreach (string rel in dataSource.relationType.Keys)
                {
                    DataSource ds = currObject.GetPropertyValue(rel) as DataSource;
                    if (ds != null)
                    {
                        foreach (BindableEntity removed in ds.RemovedItems)
                        {
                            if (removed.RowState != EntityState.Temporary && removed.RowState != EntityState.New)
                            {
                                removed.RowState = EntityState.Deleted;
                                GetDeleteItems(pbox, dataSource, removed);
                                AddExtendedRemovedItem(pbox, removed, EntityState.Deleted);
                            }
                        }
                    }
                }
            }
            return removeCollectorItms;
        }

        /// <summary>
        /// Strategy used by doFilter; a null value is rejected because doFilter calls it for every
        /// row.
        /// </summary>
        public IDataSourceFilter FilterStrategy
        {
            get { return _dataSourceFilter; }
            set
            {
                if (value == null)
                    throw new Exception("Can not set filter strategy to null");
                _dataSourceFilter = value;
            }
        }
        #endregion -- Migrated part -- 
        #region Sorting
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }
        #region sorting variables
        bool _isSorted;
        PropertyDescriptor _sortProperty;
        ListSortDirection _sortDirection;
        #endregion
        protected override System.ComponentModel.ListSortDirection SortDirectionCore
        {
            get
            {
                return _sortDirection;
            }

        }

        protected override System.ComponentModel.PropertyDescriptor SortPropertyCore
        {
            get
            {
                return _sortProperty;
            }

        }

        protected override void ApplySortCore(System.ComponentModel.PropertyDescriptor property, System.ComponentModel.ListSortDirection direction)
        {
            // Sorting works only when the wrapped list is a List of BindableEntity; otherwise the
            // list stays in place and IsSorted reports false. _originalList is not reordered, so
            // removing or changing a filter brings back the unsorted order.
            List<BindableEntity> items = base.Items as List<BindableEntity>;
            if (items != null)
            {
                PropertyComparer pc = new PropertyComparer(property, direction);
                items.Sort(pc);
                _isSorted = true;
            }
            else
            {
                //cannot sort
                _isSorted = false;
            }
            _sortProperty = property;
            _sortDirection = direction;
            this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));

        }
        protected override bool IsSortedCore
        {
            get
            {
                return _isSorted;
            }
        }

        /// <summary>
        /// Only clears the sorted flag; rows keep their sorted order until the list is rebuilt.
        /// </summary>
        protected override void RemoveSortCore()
        {
            _isSorted = false;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
        #endregion
        #region Searching
        protected override bool SupportsSearchingCore
        {
            get { return true; }
        }

        /// <summary>
        /// The key must be of exactly the property's type or an exception is thrown. A null key
        /// matches the first row whose value is null; otherwise the first row whose value equals
        /// the key wins, and -1 means no match.
        /// </summary>
        protected override int FindCore(System.ComponentModel.PropertyDescriptor property, object key)
        {
            if (property == null) return -1;
            if (key != null && property.PropertyType != key.GetType())
            {
                throw new Exception(string.Format("The key value must be in type of '{0}'", property.PropertyType));
            }
            List<BindableEntity> items = base.Items as List<BindableEntity>;
            foreach (BindableEntity item in items)
            {
                object value = property.GetValue(item);
                if (value == null && key == null) return base.IndexOf(item);
                if (key != null)
                {
                    if (value == null) continue;
                    if (key.Equals(value)) return base.IndexOf(item);
                }
                else if (value != null)
                {
                    if (key == null) continue;
                    if (value.Equals(key)) return base.IndexOf(item);
                }
            }
            return -1;
        }
        #endregion
        #region Sorting
        /// <summary>
        /// Each description is applied as a full sort in turn, so the last one decides the order;
        /// List.Sort is not stable, so earlier sorts do not act as tie-breakers.
        /// </summary>
        public void ApplySort(ListSortDescriptionCollection sorts) {
            for (int i = 0; i < sorts.Count; i++)
                ApplySortCore(sorts[i].PropertyDescriptor, sorts[i].SortDirection);
        }
        #endregion
        #region Filtering
        /// <summary>
        /// Filter expression.<p>
        /// Sample: set this.Filter='ProductID=22'
        /// </summary>
        public string Filter
        {
            get { return _filter; }
            set
            {
                // clean filter before applying new condition else 
                // after setting empty filter original list will not be appear
                RemoveFilter();
                _filter = value;

                // The list is reset to all rows before the new expression is applied, so filters
                // do not stack on each other.
                doFilter();
            }
        }
        /// <summary>
        /// The list is rebuilt from _originalList using the MelroVan strategy. Rows the filter
        /// rejects stay in _originalList. An empty result gets a Temporary placeholder row.
        /// </summary>
        private void doFilter()
        {
            if (string.IsNullOrEmpty(_filter))
                return;
            // Items is cleared and refilled directly; bound views learn of it from the single
            // Reset at the end.
            this.Items.Clear();
            if (_dataSourceFilter == null)
                _dataSourceFilter = new MelroVanFilter();
            FilterStrategy.Initialize();
            for (int i = 0; i < _originalList.Count; i++)
            {
                BindableEntity row = _originalList[i];
                try
                {
                    // A row that makes the strategy throw aborts the whole filter with the error
                    // wrapped as the inner exception.
                    if (FilterStrategy.Validate(row, _filter))
                    {
                        this.Items.Add(row);
                    }
                }
                catch (Exception ex) 
                {
                    throw new Exception("Filter expression error", ex);
                }
            }
            // AddNewCore inserts the placeholder into _originalList through InsertItem, so it is
            // taken out again here; the placeholder then lives only in the filtered view.
            if(!(this.Items.Count > 0)) _originalList.Remove((BindableEntity)AddNewCore(EntityState.Temporary));
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            RaiseListChangedEvents = true;
        }
        /// <summary>
        /// Restores every row of _originalList in its stored order and drops the expression.
        /// </summary>
        public void RemoveFilter()
        {
            _filter = null;
            this.Items.Clear();
            foreach (BindableEntity row in _originalList)
                this.Items.Add(row);
            RaiseListChangedEvents = true;
        }
        #endregion
        #region IBindingListView Members
        /// <summary>
        /// Returns a new empty collection each time, matching SupportsAdvancedSorting being false.
        /// </summary>
        public ListSortDescriptionCollection SortDescriptions
        {
            get { return new ListSortDescriptionCollection(); }
        }

        public bool SupportsAdvancedSorting
        {
            get { return false; }
        }

        public bool SupportsFiltering
        {
            get { return true; }
        }
        #endregion
        /// <summary>
        /// Destructor
        /// </summary>
        ~DataSource() {
        }

        // disposing assosiations
        public void Dispose()
        {
            // Clears each row's back-reference field when it still points at that row's wrapper,
            // so entities stop holding their wrappers, then disposes every child list reachable
            // through the relation names.
            foreach (BindableEntity tmpParent in this.Items)
            {
                foreach (BindableEntity tRow1 in this.Where(f => f != null))
                {
                    System.Reflection.FieldInfo bfield = null;
                    if (bfield == null)
                        bfield = tRow1.UnderlayEntity.GetType().GetField("BindableEntity");
                    if (bfield.GetValue(tRow1.UnderlayEntity) == tRow1) bfield.SetValue(tRow1.UnderlayEntity, null);
                }
                foreach (string r in relationType.Keys)
                {
                    DataSource refDs = tmpParent.GetPropertyValue(r) as DataSource;
                    if (refDs != null)
                    {
                        refDs.Dispose();
                    }
                }
            }

        }
        /// <summary>
        /// Runs the full GetChanges walk, including its side effects such as marking saved
        /// descendants of removed rows Deleted, and reports whether any entity would be persisted.
        /// </summary>
        public Boolean HasChanges()
        {

            return this.GetChanges().PersitEnities.Count > 0;
        }



        /// <summary>
        /// The source this one was created from, as passed to the constructors; null for a
        /// top-level source.
        /// </summary>
        public DataSource ParentDS
        {
            get;
            set;
        }
    }

}
