/*
 * Keeps an editable, data-bound list of BindableDTO rows and records each row's edit state, so the
 * changes can be packaged for persistence or rolled back. Rows are wired to the list when
 * inserted. Their change notifications turn Unchanged rows into Modified and placeholder rows into
 * NewVolatile, add them to a change list, and push a Modified state up through ParentRow into the
 * ParentDS lists. Deleted rows leave the visible list but are kept with their former index, so
 * RestoreDeleted, RejectChanges and GetChanges can still reach them. GetChanges walks tracked rows
 * and their nested lists into PersistenceBox groups; AcceptChanges and RejectChanges then settle
 * or undo that state.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using EnterpriseFramework.BaseArchitect.DDD.Common;
using EnterpriseFramework.Entity.Common.Base;
using System.Dynamic;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;

namespace EnterpriseFramework.Entity.SmartCommon
{
    /// <summary>
    /// A single NewTemprorary row acts as a placeholder for an empty list. It is dropped when a
    /// real row is added or inserted, and recreated when the list is cleared or its last row is
    /// removed. Before/after row events and property notifications go up to ParentDS when this list
    /// has no handler of its own.
    /// </summary>
    public class SmartDataSource : BindingList<BindableDTO>, IBindingListView, IDisposable, IDataChangeSensor
    {
        #region public-members
        public bool Loaded { get; set; }

        /// <summary>
        /// The list that owns ParentRow. When it is set, ancestor state changes, tracked changes
        /// and unhandled events are forwarded to it.
        /// </summary>
        public SmartDataSource ParentDS { get; set; }
        private BindableDTO parentRow = null;
        /// <summary>
        /// Setting a non-null row copies its Key into ParentKey of every row that names a parent
        /// key. It also copies the property named by ParentReferenceName from the parent and
        /// subscribes to the parent's changes, so later edits of that property flow down. Setting
        /// null only clears the field. Exceptions are swallowed per row, so one failing row does
        /// not stop the rest.
        /// </summary>
        public BindableDTO ParentRow
        {
            get { return parentRow; }
            set
            {
                parentRow = value;
                if (value != null)
                {

                    foreach (BindableDTO item in Items)
                    {
                        try
                        {
                            var key = item.ParentKeyName;

                            if (!String.IsNullOrWhiteSpace(key))
                            {
                                item.ParentKey = ParentRow.Key;

                                string refkeyname = item.ParentReferenceName;

                                if (!string.IsNullOrEmpty(refkeyname))
                                {
                                    item.SetPropertyValue(refkeyname, ParentRow.GetPropertyValue(refkeyname));

                                    // Removing before adding keeps a single subscription, even
                                    // though this runs once per row and again from SetParentData.
                                    ParentRow.PropertyChanged -= new PropertyChangedEventHandler(ParentRow_PropertyChanged);
                                    ParentRow.PropertyChanged += new PropertyChangedEventHandler(ParentRow_PropertyChanged);
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Propagates only changes to the property named by the first row's ParentReferenceName,
        /// then copies each row's own reference property from the parent. An empty list or a null
        /// first row ends early.
        /// </summary>
        void ParentRow_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!Items.Any())
                return;
            var firstItem = Items.First();
            if (firstItem == null)
                return;
            if (sender == ParentRow && e.PropertyName == firstItem.ParentReferenceName)
            {
                foreach (BindableDTO item in Items)
                {
                    item.SetPropertyValue(item.ParentReferenceName, ParentRow.GetPropertyValue(item.ParentReferenceName));
                }
            }
        }

        /// <summary>
        /// Handed to every row bound here, in SetObjectBind, InsertItem and AddNewCore.
        /// </summary>
        public ISmartDataSourceAssembler BindableDataAssembler { get; set; }

        #endregion

        #region privates
        //changelist
        List<BindableDTO> changesList = new List<BindableDTO>();
        IList<BindableDTO> removeCollectorItms = new List<BindableDTO>();
        /// <summary>
        /// Maps each row deleted from the visible list to the index it had when removed;
        /// RestoreDeleted uses that index to put it back. changesList above holds each row with
        /// pending work once.
        /// </summary>
        private Dictionary<BindableDTO, int> _removedItems = new Dictionary<BindableDTO, int>();


        #endregion

        #region ctors

        /// <summary>
        /// inner ctor
        /// </summary>
        /// <param name="bindableType"></param>
        /// <param name="dtoType"></param>
        public SmartDataSource(Type bindableType, Type dtoType, ISmartDataSourceAssembler bindableDataAssembler)
        {
            // Starts with one placeholder row, so bound controls have a row to edit.
            BindableDataAssembler = bindableDataAssembler;
            baseEntityType = bindableType;
            this.dtoType = dtoType;

            //drirect add new
            AddNewCore(EntityState.NewTemprorary);
        }

        /// <summary>
        /// Rows marked Deleted in list are kept out of the visible list but registered in
        /// _removedItems with index 0, so they still reach GetChanges and can be restored. A null
        /// or empty list yields just a placeholder row.
        /// </summary>
        public SmartDataSource(Type bindableType, Type dtoType, IList<BindableDTO> list, ISmartDataSourceAssembler bindableDataAssembler)
            : base((list ?? new List<BindableDTO>()).Where(f => f.RowState != EntityState.Deleted).ToList())
        {
            BindableDataAssembler = bindableDataAssembler;
            baseEntityType = bindableType;
            this.dtoType = dtoType;
            BindableDataAssembler = bindableDataAssembler;

            if (list == null || list.Count == 0)
            {
                AddNewCore(EntityState.NewTemprorary);
            }
            else
            {
                // Drops the only row if the supplied list holds nothing but one NewTemprorary row;
                // this touches the filtered copy, not the caller's list.
                removeTemporaryItems();

                AllowNew = true;
                AllowEdit = true;
                AllowRemove = true;
                RaiseListChangedEvents = true;
                if (list.Any())
                {
                    // Binds every supplied row, deleted ones included, to this list.
                    SetObjectBind(list);
                }
                // The runtime type of the first supplied row, even a deleted one, replaces the
                // bindableType argument, so AddNewCore creates rows of that type.
                baseEntityType = list[0].GetType();

                //loads deleted items
                foreach (var deletedItem in list.Where(f => f.RowState == EntityState.Deleted))
                {
                    // With index 0, a deleted row loaded here is reinserted at the top when
                    // restored.
                    _removedItems.Add(deletedItem, 0);
                }

                // Rows already Modified, NewVolatile or Deleted when loaded count as pending
                // changes; placeholder and Unchanged rows do not.
                changesList.AddRange(list.Where(f => f.RowState != EntityState.NewTemprorary && f.RowState != EntityState.Unchanged));
            }
        }

        /// <summary>
        /// Returns 1 when the lone placeholder was removed and 0 otherwise, so InsertItem can shift
        /// its target index by that amount.
        /// </summary>
        private int removeTemporaryItems()
        {
            int result = 0;
            //removes temprorary items
            if (Items.Count == 1 && Items[0].RowState == EntityState.NewTemprorary)
            {
                Items.RemoveAt(0);
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Wires each row to this list: change and veto-able changing notifications, the shared
        /// assembler, and a back-reference through DataSource.
        /// </summary>
        private void SetObjectBind(IList<BindableDTO> list)
        {
            foreach (BindableDTO bind in list)
            {
                bind.PropertyChanged += bindEntity_PropertyChanged;
                bind.PropertyChanging += bindEntity_PropertyChanging;
                bind.BindableDataAssembler = BindableDataAssembler;
                bind.DataSource = this;
            }
        }

        /// <summary>
        /// Passes the veto-able notification up to the root list. When a handler cancels it, a
        /// Reset makes bound controls reread the rows.
        /// </summary>
        private void bindEntity_PropertyChanging(object sender, PropertyChangingCancelEventArgs e)
        {
            fireOnPropertyChanging(sender, e);

            if (e.Cancel)
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Marks an Unchanged ancestor Modified and records it in the parent list's changes, then
        /// repeats for that row's own ParentRow until a row has none. Example: editing child C
        /// under Unchanged row P, which sits under G, makes P and G Modified in their lists, so
        /// both appear in GetChanges.
        /// </summary>
        private void ChainingUpdateState(BindableDTO parentRow)
        {
            if (parentRow != null)
            {
                if (parentRow.RowState == EntityState.Unchanged)
                    parentRow.RowState = EntityState.Modified;

                ParentDS.CollectChanges(parentRow);

                ParentDS.ChainingUpdateState(parentRow.ParentRow);
            }
        }

        /// <summary>
        /// Follows ParentRow links to the topmost row; a row without a parent is returned as is.
        /// </summary>
        private BindableDTO GetMasterRow(BindableDTO bindableDTO)
        {
            BindableDTO result = bindableDTO;
            if (result.ParentRow != null)
            {
                result = GetMasterRow(result.ParentRow);
            }
            return result;
        }

        /// <summary>
        /// Raised only on the root list: lists with a ParentDS forward notifications upward instead
        /// of raising these, with the row as sender.
        /// </summary>
        public event PropertyChangedEventHandler OnPropertyChanged;
        public event EventHandler<PropertyChangingCancelEventArgs> OnPropertyChanging;

        /// <summary>
        /// Adds a row only once. Placeholder rows are never tracked.
        /// </summary>
        private void CollectChanges(BindableDTO row)
        {
            if (!changesList.Contains(row) && !(row.RowState == EntityState.NewTemprorary))
                changesList.Add(row);
        }

        /// <summary>
        /// The first change to an Unchanged row makes it Modified and asks OnBeforeEditRow; on a
        /// veto the row's RejectChange runs and nothing more is raised. The first change to a
        /// placeholder makes it a NewVolatile row, links it to ParentRow and asks OnBeforeNewRow
        /// with the same veto. Later changes to Modified or NewVolatile rows only re-mark ancestors
        /// and notify.
        /// </summary>
        void bindEntity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender is assumed to be a BindableDTO; the state checks below dereference it.
            var row = sender as BindableDTO;

            if (row.RowState == EntityState.Unchanged)
            {
                row.RowState = EntityState.Modified;

                if (!fireBeforeEditEvent(row))
                {
                    row.RejectChange();
                    return;
                }

                CollectChanges(row);
                fireAfterEditEvent(row);
            }
            else if (row.RowState == EntityState.NewTemprorary)
            {
                // The state is switched before linking and firing, so fireBeforeNewEvent, which
                // answers false for any other state, treats the row as a real new row.
                row.RowState = EntityState.NewVolatile;
                SetParentData(row);
                if (!fireBeforeNewEvent(row, row.RowState))
                {
                    row.RejectChange();
                    return;
                }
                CollectChanges(row);
                fireAfterNewEvent(row);
            }

            // Runs on every change, not only the first, so ancestors are re-marked Modified after
            // they were accepted.
            if (ParentDS != null)
            {
                ChainingUpdateState(row.ParentRow);
            }
            fireOnPropertyChange(sender, e);
        }

        /// <summary>
        /// Recurses to the root list; only a list without ParentDS raises OnPropertyChanging.
        /// </summary>
        private void fireOnPropertyChanging(object sender, PropertyChangingCancelEventArgs e)
        {
            var c = sender as BindableDTO;

            if (ParentDS != null)
                ParentDS.fireOnPropertyChanging(sender, e);
            else if (OnPropertyChanging != null)
                OnPropertyChanging(c, e);
        }

        private void fireOnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            var c = sender as BindableDTO;

            if (ParentDS != null)
                ParentDS.fireOnPropertyChange(sender, e);
            else
            {
                if (OnPropertyChanged != null)
                    OnPropertyChanged(c, e);
            }
        }

        /// <summary>
        /// Gives the row a key from Identity.Instance when its Key is zero or negative. If there is
        /// a ParentRow and the row names a parent key, it links the row to the parent and copies
        /// the shared reference property. The saved row state is written back at the end, undoing
        /// any state change these writes cause through the row's change handlers. Exceptions are
        /// swallowed.
        /// </summary>
        private void SetParentData(BindableDTO newObject)
        {
            try
            {
                var ownstate = newObject.RowState;
                if (newObject.Key <= 0)
                    newObject.Key = Identity.Instance.Key;

                var key = newObject.ParentKeyName;

                if (ParentRow != null && !String.IsNullOrWhiteSpace(key))
                {
                    newObject.ParentKey = ParentRow.Key;
                    newObject.ParentRow = ParentRow;
                    string refkeyname = newObject.ParentReferenceName;

                    if (!string.IsNullOrEmpty(refkeyname))
                    {
                        newObject.SetPropertyValue(refkeyname, ParentRow.GetPropertyValue(refkeyname));

                        ParentRow.PropertyChanged -= new PropertyChangedEventHandler(ParentRow_PropertyChanged);
                        ParentRow.PropertyChanged += new PropertyChangedEventHandler(ParentRow_PropertyChanged);
                    }
                }

                newObject.RowState = ownstate;
            }
            catch { }
        }

        /// <summary>
        /// Removes the lone placeholder first and shifts the index down by the count removed.
        /// Example: Add on a list holding only the placeholder targets index 1, which becomes 0.
        /// Handlers are attached before SetParentData, so its writes pass through
        /// bindEntity_PropertyChanged. Add, Insert and AddNewCore's base.Add all come through here.
        /// </summary>
        protected override void InsertItem(int index, BindableDTO item)
        {
            //removes temprorary items
            int r = removeTemporaryItems();

            item.PropertyChanged += bindEntity_PropertyChanged;
            item.PropertyChanging += bindEntity_PropertyChanging;
            base.InsertItem(index - r, item);

            item.DataSource = this;
            SetParentData(item);
            item.BindableDataAssembler = BindableDataAssembler;

            CollectChanges(item);
        }

        /// <summary>
        /// Commits each tracked row, after first committing the lists nested under it and its
        /// extender. It then forgets pending deletions and the change list. Rows already removed
        /// from view stay removed.
        /// </summary>
        public void AcceptChanges()
        {
            foreach (BindableDTO items in changesList)
            {
                var nestedTables = GetRelations(items);
                foreach (SmartDataSource cc in nestedTables)
                {
                    cc.AcceptChanges();
                }

                if (items.HasExtended)
                    items.Extender.ExtenderProvider.AcceptChange();

                items.AcceptChange();
            }

            _removedItems.Clear();
            changesList.Clear();

        }

        /// <summary>
        /// The child lists related to a row, as reported by the row's GetRelation.
        /// </summary>
        private List<SmartDataSource> GetRelations(BindableDTO row)
        {
            return row.GetRelation().ToList();
        }

        /// <summary>
        /// Looks up a deleted row by its Key. When nothing matches, the default pair has a null Key
        /// and the result is false. If only the placeholder is shown, Add replaces it. Otherwise
        /// the row goes back at its recorded index through base.InsertItem, skipping this class's
        /// placeholder handling and tracking. The row's RejectChange then undoes its Deleted state.
        /// </summary>
        public bool RestoreDeleted(long key)
        {
            bool result = false;
            var removedItems = _removedItems.FirstOrDefault(f => f.Key.Key == key);
            if (removedItems.Key != null)
            {
                if (Items.Count == 1 && Items.First().RowState == EntityState.NewTemprorary)
                    Add(removedItems.Key);
                else
                    base.InsertItem(removedItems.Value, removedItems.Key);

                removedItems.Key.RejectChange();
                // A restored row is no longer pending deletion, so it can be deleted again.
                _removedItems.Remove(removedItems.Key);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Walks the pending deletions in reverse and restores each one, then the deletions in the
        /// lists nested under it. Reverse buffers the entries, so removals made by RestoreDeleted
        /// do not disturb the loop.
        /// </summary>
        public void RestoreAllDeleteds()
        {
            foreach (var item in _removedItems.Reverse())
            {
                var currentRow = item.Key;
                var key = item.Key.Key;

                RestoreDeleted(key);

                var nestedTables = GetRelations(currentRow);

                foreach (SmartDataSource nestedDS in nestedTables)
                {
                    nestedDS.RestoreAllDeleteds();
                }

                // A row with an extender has the extender's changes rejected; otherwise a row
                // still marked Deleted is reverted.
                if (currentRow.HasExtended)
                    currentRow.Extender.ExtenderProvider.RejectChange();
                else if (currentRow.RowState == EntityState.Deleted)
                {
                    currentRow.RejectChange();
                }
            }

            _removedItems.Clear();
        }

        /// <summary>
        /// Puts every deleted row back first. Then, for each row still pending deletion or in the
        /// change list, counted once through Union, it rejects nested lists and extender changes,
        /// removes rows that were added, and reverts Modified or Deleted rows.
        /// </summary>
        public void RejectChanges()
        {
            // ToList copies the entries, because RestoreDeleted removes from the dictionary while
            // this loop runs.
            foreach (KeyValuePair<BindableDTO, int> item in _removedItems.ToList())
            {
                RestoreDeleted(item.Key.Key);
            }

            var items = _removedItems.Select(f => f.Key).Union(changesList).ToList();
            foreach (BindableDTO item in items)
            {
                var nestedDS = GetRelations(item);
                foreach (SmartDataSource nestedItem in nestedDS)
                {
                    nestedItem.RejectChanges();
                }

                if (item.HasExtended)
                    item.Extender.ExtenderProvider.RejectChange();

                if (item.RowState == EntityState.NewVolatile)
                {
                    // Remove goes through RemoveItem. That asks OnBeforeDeleteRow, drops the row's
                    // change entries and adds a placeholder if the list empties.
                    Remove(item);
                }
                else if (item.RowState == EntityState.Modified || item.RowState == EntityState.Deleted)
                {
                    item.RejectChange();
                }


                if (changesList.Contains(item))
                    changesList.Remove(item);
            }

            _removedItems.Clear();
        }
        #endregion

        #region overrides
        public delegate PersistencePakage PrepareUpdatePackageHander(PersistencePakage changePackage);
        /// <summary>
        /// Lets a subscriber inspect or replace the package that GetChanges returns; its return
        /// value becomes the result.
        /// </summary>
        public event PrepareUpdatePackageHander OnPrepareUpdatePackageHandler;

        /// <summary>
        /// Clearing discards all tracking and leaves a single placeholder row.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();

            _removedItems.Clear();
            changesList.Clear();
            AddNewCore(EntityState.NewTemprorary);
        }

        /// <summary>
        /// Builds one PersistenceBox per tracked row, each wired to the package's Validate. New
        /// rows go through visitInsert. Deleted rows are forced into removal along with every
        /// nested row. Modified and Unchanged rows collect their own, extender and nested changes,
        /// and their box is added only if it holds something. The rows themselves are not changed
        /// here.
        /// </summary>
        public PersistencePakage GetChanges()
        {
            PersistencePakage result = null;


            PersistenceBox boxModify = null;
            PersistenceBox boxDel = null;


            result = new PersistencePakage();
            result.DataSourceAssembler = BindableDataAssembler;

            //create separate box
            foreach (BindableDTO item in changesList)
            {
                switch (item.RowState)
                {
                    case EntityState.NewVolatile:
                        visitInsert(item, result);
                        break;
                    case EntityState.Deleted:
                        boxDel = new PersistenceBox();
                        boxDel.Validate += new PersistenceBox.PakageValidateEventHandler(result.Validate);

                        makeListOfChanges(boxDel, item, true);
                        boxDel.AddRemoveEntity(item);//將明細自Entity移除
                        result.AddBox(boxDel);
                        break;
                    case EntityState.Modified:
                    // An Unchanged tracked row is not added itself; its box only gathers extender
                    // and nested changes.
                    case EntityState.Unchanged:
                        boxModify = new PersistenceBox();
                        boxModify.Validate += new PersistenceBox.PakageValidateEventHandler(result.Validate);
                        if (item.RowState == EntityState.Modified)
                            boxModify.AddModifyEntity(item);
                        makeListOfChanges(boxModify, item, false);
                        if (boxModify.ModifyEnities.Count > 0 || boxModify.NewEnities.Count > 0 || boxModify.DeletedEnities.Count > 0)
                            result.AddBox(boxModify);
                        break;
                    case EntityState.NewTemprorary:
                        //This is like a dummy item, skipp it.
                        break;
                }
            }

            if (OnPrepareUpdatePackageHandler != null)
                result = OnPrepareUpdatePackageHandler(result);

            return result;
        }

        private void visitInsert(BindableDTO currObject, PersistencePakage ppakage)
        {
            var bxInsert = new PersistenceBox();
            bxInsert.Validate += new PersistenceBox.PakageValidateEventHandler(ppakage.Validate);

            // For an extender row, only the extender's own changes go into the box.
            if (currObject is ExtenderDTO)
            {
                var xd = (currObject as ExtenderDTO);
                var extChanges = xd.Extender.ExtenderProvider.GetChanges();
                // Each change item of the extender is walked as a row of its own.
                foreach (var item in extChanges)
                {
                    makeListOfChanges(bxInsert, item, false);
                }
                ppakage.AddBox(bxInsert);
            }
            else
            {
                bxInsert.AddNewEntity(currObject);
                makeListOfChanges(bxInsert, currObject, false);
                ppakage.AddBox(bxInsert);
            }
        }

        //recursive call to make list of changes
        private void makeListOfChanges(PersistenceBox pbox, BindableDTO currentObject, bool forceDelete)
        {
            // Unless forceDelete is set, a row that is not an extender is added according to its
            // state: NewVolatile as new and Modified as modified. Other states add nothing at this
            // step.
            if (!forceDelete)
            {
                if (!(currentObject is ExtenderDTO))
                {
                    switch (currentObject.RowState)
                    {
                        case EntityState.Unchanged:
                            break;
                        case EntityState.NewVolatile:
                            pbox.AddNewEntity(currentObject);
                            break;
                        case EntityState.Modified:
                            pbox.AddModifyEntity(currentObject);
                            break;
                        case EntityState.Deleted:
                            break;
                        case EntityState.NewTemprorary:
                            break;
                        default:
                            break;
                    }
                }
            }
            // Extender changes go in according to their own state, deletions included, whatever
            // forceDelete is.
            if (currentObject.HasExtended)
            {
                var changes = currentObject.Extender.ExtenderProvider.GetChanges();
                foreach (PropertyEntityValue item in changes)
                {
                    switch (item.RowState)
                    {
                        case EntityState.Unchanged:
                            break;
                        case EntityState.NewVolatile:
                            pbox.AddNewEntity(item);
                            break;
                        case EntityState.Deleted:
                            pbox.AddRemoveEntity(item);
                            break;
                        case EntityState.Modified:
                            pbox.AddModifyEntity(item);
                            break;
                        case EntityState.NewTemprorary:
                            break;
                        default:
                            break;
                    }
                }
            }

            // Every row of each nested list is walked with the same forceDelete. Each row pending
            // deletion in a nested list is walked and then added as removed, so deleting a parent
            // carries its whole subtree.
            var nestedTables = GetRelations(currentObject);
            foreach (SmartDataSource cc in nestedTables)
            {
                foreach (BindableDTO item in cc)
                {
                    makeListOfChanges(pbox, item, forceDelete);
                }
                //remove nested item
                foreach (BindableDTO item in cc._removedItems.Select(f => f.Key))
                {
                    makeListOfChanges(pbox, item, forceDelete);
                    pbox.AddRemoveEntity(item);
                }

            }

            // The non-short-circuit | evaluates both sides. A Deleted row that is not an extender,
            // or any row under forceDelete, is added as removed, except placeholders.
            if ((!(currentObject is ExtenderDTO) && currentObject.RowState == EntityState.Deleted) | forceDelete)
            {
                if (!(currentObject.RowState == EntityState.NewTemprorary))
                    pbox.AddRemoveEntity(currentObject);
            }
        }

        /// <summary>
        /// True when at most the placeholder is shown and no deletion is pending. Example: a list
        /// showing only the placeholder but holding one deleted row is not empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return (Count == 0 || this[0].RowState == EntityState.NewTemprorary) && _removedItems.Count == 0;
            }
        }

        /// <summary>
        /// Asks OnBeforeDeleteRow, or the nearest ancestor list that handles it. A veto, or a row
        /// in any state other than Unchanged, Modified or NewVolatile, leaves the row in place and
        /// returns early. New rows are simply dropped with their change entries. Existing rows
        /// become Deleted, cascade removal through their nested lists, mark extender models
        /// Deleted, stay tracked, and are recorded with their index before leaving the visible
        /// list.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            if (this.Items.Count > 0)
            {
                var currentItem = Items[index] as BindableDTO;

                bool isEdit = fireBeforeDeleteEvent(currentItem);

                if (!isEdit)
                    return;

                if (currentItem.RowState == EntityState.NewTemprorary || currentItem.RowState == EntityState.NewVolatile)
                {
                    // Matches by Key rather than by reference, so any tracked row sharing that key
                    // is dropped as well.
                    var chngsrw = changesList.Where(chang => chang.Key == currentItem.Key).ToList();
                    for (int i = 0; i < chngsrw.Count; i++)
                    {
                        changesList.Remove(chngsrw[i]);
                    }
                    base.RemoveItem(index);
                }
                else if (currentItem.RowState == EntityState.Unchanged || currentItem.RowState == EntityState.Modified)
                {
                    currentItem.RowState = EntityState.Deleted;
                    List<SmartDataSource> childrenDS = this.GetRelations(currentItem);

                    ChainingUpdateState(currentItem.ParentRow);

                    //should remove nested items too
                    foreach (SmartDataSource item in childrenDS)
                    {
                        // Iterates from the end because each removal shrinks item.Items. Each
                        // child goes through its own list's RemoveItem, so its events, tracking
                        // and nested cascade apply too.
                        for (int i = item.Items.Count - 1; i >= 0; i--)
                        {
                            var child = item.Items[i];

                            // skips containing temp row
                            if (child.UnderlayEntity == null)
                            { }
                            else if (child.RowState == EntityState.NewTemprorary || child.RowState == EntityState.NewVolatile)
                            {
                                // New extender children are left in place.
                                if (!(child is ExtenderDTO))
                                    item.RemoveItem(i);
                            }
                            else
                            {
                                item.RemoveItem(i);
                                ChainingUpdateState(currentItem.ParentRow);
                            }
                        }
                    }

                    removeExtendedRow(currentItem);

                    CollectChanges(currentItem);

                    // IndexOf is read before base.RemoveItem, so the stored index is the row's
                    // position at the moment of deletion.
                    _removedItems.Add(currentItem, base.IndexOf(currentItem));
                    base.RemoveItem(index);
                }

                fireAfterDeleteEvent(currentItem);
            }




            // Whenever the list ends up empty, including after its last new row is removed, a
            // placeholder is added and bound controls are reset.
            if (Items.Count == 0)
            {
                AddNewCore(EntityState.NewTemprorary);
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        /// <summary>
        /// Marks every extender-held model Deleted, descending into the rows of any SmartDataSource
        /// stored as an extender property value.
        /// </summary>
        private static void removeExtendedRow(BindableDTO currentItem)
        {
            if (currentItem.HasExtended)
            {
                foreach (Property item in currentItem.Extender.ExtenderProvider.GetAllProperties())
                {
                    var v = currentItem.Extender.ExtenderProvider.ReadValue(item);
                    if (v is SmartDataSource)
                    {
                        foreach (BindableDTO subDTO in v as SmartDataSource)
                        {
                            removeExtendedRow(subDTO);
                        }
                    }
                    if (item.ExtenderObjectModel != null)
                        item.ExtenderObjectModel.RowState = EntityState.Deleted;
                }
            }
        }

        /// <summary>
        /// AddNew from a binding client creates a real NewVolatile row. OnBeforeNewRow can veto it,
        /// in which case null is returned.
        /// </summary>
        protected override object AddNewCore()
        {
            return AddNewCore(EntityState.NewVolatile);
        }

        /// <summary>
        /// Creates the row and its underlying object through the parameterless constructors of
        /// baseEntityType and dtoType; a placeholder request skips the before-new event. If only
        /// the placeholder is shown, an extender row type reuses it by switching its state and
        /// returns it, while other types replace it. The row is added through base.Add, which runs
        /// InsertItem, so it is bound and tracked. A NewVolatile row also marks its ancestors
        /// Modified.
        /// </summary>
        private object AddNewCore(EntityState entityState)
        {
            BindableDTO newObject = Activator.CreateInstance(baseEntityType) as BindableDTO;

            newObject.UnderlayEntity = Activator.CreateInstance(dtoType);

            SetParentData(newObject);
            newObject.DataSource = this;
            if (entityState == EntityState.NewVolatile && !fireBeforeNewEvent(newObject, entityState))
                return null;

            //removes temprorary items
            if (Items.Count == 1 && Items[0].RowState == EntityState.NewTemprorary)
            {
                if (newObject is ExtenderDTO)
                {
                    Items[0].RowState = entityState;
                    return Items[0];
                }
                else
                    Items.RemoveAt(0);
            }


            newObject.BindableDataAssembler = BindableDataAssembler;

            // The state is set before base.Add, so InsertItem's CollectChanges already skips
            // placeholders and tracks new rows. The call below then finds the row present and adds
            // nothing.
            newObject.RowState = entityState;
            AllowNew = true;

            base.Add(newObject);
            CollectChanges(newObject);

            // chaining state constrain
            if (entityState == EntityState.NewVolatile)
                ChainingUpdateState(newObject.ParentRow);

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            fireAfterNewEvent(newObject);
            return newObject;
        }

        #endregion

        #region Administrative properties

        /// <summary>
        /// The row type AddNewCore instantiates; the list constructor may replace it with the
        /// runtime type of the first supplied row.
        /// </summary>
        protected Type baseEntityType
        {
            get;
            set;
        }

        /// <summary>
        /// The type created for each new row's UnderlayEntity.
        /// </summary>
        protected Type dtoType
        {
            get;
            set;
        }

        /// <summary>
        /// Permet d'obtenir le type du context instancié
        /// </summary>
        public Type BaseEntityType
        {
            get { return baseEntityType; }
        }

        /// <summary>
        /// Permet d'obtenir le type du dto inclu dans le context
        /// </summary>
        public Type DTOType
        {
            get { return dtoType; }
        }
        #endregion

        #region J'sais pas c'est quoi ???

        public void Dispose()
        {
        }
        #endregion

        #region Binding list functions

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        /// <summary>
        /// Sort state reported through the IsSorted, SortProperty and SortDirection overrides
        /// below.
        /// </summary>
        private bool _isSorted;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        protected override bool IsSortedCore
        {
            get { return _isSorted; }
        }

        /// <summary>
        /// Sorts the backing list in place with PropertyComparer when Items is a
        /// List&lt;BindableDTO&gt;; otherwise only the property and direction are recorded, with
        /// IsSorted false. A Reset then refreshes bound controls.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            List<BindableDTO> listRef = base.Items as List<BindableDTO>;
            if (listRef != null)
            {
                PropertyComparer pc = new PropertyComparer(property, direction);
                listRef.Sort(pc);
                _isSorted = true;
            }
            else
            {
                _isSorted = false;
            }

            _sortProperty = property;
            _sortDirection = direction;

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Clears the sorted flag only; the current order of the rows is kept.
        /// </summary>
        protected override void RemoveSortCore()
        {
            _isSorted = false;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        #endregion

        #region Implementation of IBindingListView

        /// <summary>
        /// Each description is applied in turn as a full sort, so the last one decides the final
        /// order.
        /// </summary>
        public void ApplySort(ListSortDescriptionCollection sorts)
        {
            for (int i = 0; i < sorts.Count; i++)
                ApplySortCore(sorts[i].PropertyDescriptor, sorts[i].SortDirection);
        }

        private string _filter;
        public string Filter
        {
            get { return _filter; }
            // Stores the text and raises a Reset, so bound controls reread the list.
            set
            {
                RemoveFilter();
                _filter = value;
                doFilter();
            }
        }

        private void doFilter()
        {
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            RaiseListChangedEvents = true;
        }

        public void RemoveFilter()
        {
            RaiseListChangedEvents = true;
        }

        public ListSortDescriptionCollection SortDescriptions
        {
            // Returns a new, empty collection on every read.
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

        #region اضافه کردن ایونت سازگاری به داده سورس

        /// <summary>
        /// Raises OnSchemaChanged here when it has subscribers, otherwise passes the row up to
        /// ParentDS.
        /// </summary>
        private void fireSchemaChanged(BindableDTO parentRow)
        {
            if (OnSchemaChanged != null)
            {
                OnSchemaChanged(parentRow);
            }
            else if (ParentDS != null)
                ParentDS.fireSchemaChanged(parentRow);
        }

        public delegate void SchemaEventHandler(BindableDTO e);
        public event SchemaEventHandler OnSchemaChanged;

        /// <summary>
        /// Builds a full package through GetChanges, including OnPrepareUpdatePackageHandler, and
        /// reports whether any entity would be persisted.
        /// </summary>
        public bool HasChanges()
        {
            return GetChanges().PersitEnities.Count > 0;
        }

        #endregion

        #region data source events

        public event CancelDataSourceEventHandler OnBeforeNewRow;
        public event DataSourceEventHandler OnAfterNewRow;

        public event CancelDataSourceEventHandler OnBeforeEditRow;
        public event DataSourceEventHandler OnAfterEditRow;

        public event CancelDataSourceEventHandler OnBeforeDeleteRow;
        public event DataSourceEventHandler OnAfterDeleteRow;

        /// <summary>
        /// Before-events go to the nearest list up the ParentDS chain that has a handler; with
        /// none, the action is allowed. Setting Cancel in the args vetoes it.
        /// </summary>
        private bool fireBeforeEditEvent(BindableDTO currentRow)
        {
            if (OnBeforeEditRow != null)
            {
                CancelDataSourceEventArgs cancelArgs = new CancelDataSourceEventArgs(currentRow);
                OnBeforeEditRow(this, cancelArgs);
                if (cancelArgs.Cancel)
                    return false;
                else
                    return true;
            }
            else if (ParentDS != null)
                return ParentDS.fireBeforeEditEvent(currentRow);
            else
                return true;
        }


        /// <summary>
        /// Only NewVolatile creations are asked about. Any other state yields false, which callers
        /// treat as a veto.
        /// </summary>
        private bool fireBeforeNewEvent(BindableDTO newObject, EntityState entityState)
        {
            if (entityState == EntityState.NewVolatile)
            {
                if (OnBeforeNewRow != null)
                {
                    CancelDataSourceEventArgs cancelArgs = new CancelDataSourceEventArgs(newObject);
                    OnBeforeNewRow(this, cancelArgs);
                    if (cancelArgs.Cancel)
                        return false;
                    else
                        return true;
                }
                else if (ParentDS != null)
                    return ParentDS.fireBeforeNewEvent(newObject, entityState);
                else
                    return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Only Unchanged, Modified and NewVolatile rows may be deleted; placeholder and already
        /// Deleted rows get false.
        /// </summary>
        private bool fireBeforeDeleteEvent(BindableDTO currentItem)
        {
            if (currentItem.RowState == EntityState.Unchanged ||
                currentItem.RowState == EntityState.Modified ||
                currentItem.RowState == EntityState.NewVolatile)
            {
                if (OnBeforeDeleteRow != null)
                {
                    CancelDataSourceEventArgs cancelArgs = new CancelDataSourceEventArgs(currentItem);
                    OnBeforeDeleteRow(this, cancelArgs);
                    if (cancelArgs.Cancel)
                        return false;
                    else
                        return true;
                }
                else if (ParentDS != null)
                    return ParentDS.fireBeforeDeleteEvent(currentItem);
                else
                    return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The handler first receives the edited row, then each ancestor from the topmost one down.
        /// getHierachyRows collects the chain upward and the list is reversed. Example: editing C
        /// under P under G raises C, then G, then P. Without a local handler, the call passes to
        /// ParentDS.
        /// </summary>
        private void fireAfterEditEvent(BindableDTO currentItem)
        {
            // Fires for the row bindEntity_PropertyChanged has just set Modified.
            if (currentItem.RowState == EntityState.Modified)
            {
                if (OnAfterEditRow != null)
                {
                    DataSourceEventArgs args = new DataSourceEventArgs(currentItem);
                    OnAfterEditRow(this, args);
                    List<BindableDTO> rows = new List<BindableDTO>();
                    getHierachyRows(currentItem, rows);
                    rows.Reverse();
                    rows.Remove(currentItem);
                    foreach (BindableDTO item in rows)
                    {
                        args = new DataSourceEventArgs(item);
                        if (OnAfterEditRow != null)
                            OnAfterEditRow(this, args);
                    }
                }
                else if (ParentDS != null)
                    ParentDS.fireAfterEditEvent(currentItem);
            }
        }


        /// <summary>
        /// Raised only for NewVolatile rows, so creating a placeholder stays silent.
        /// </summary>
        private void fireAfterNewEvent(BindableDTO currentItem)
        {
            if (currentItem.RowState == EntityState.NewVolatile)
            {
                if (OnAfterNewRow != null)
                {
                    DataSourceEventArgs args = new DataSourceEventArgs(currentItem);
                    OnAfterNewRow(this, args);
                }
                else if (ParentDS != null)
                    ParentDS.fireAfterNewEvent(currentItem);
            }
        }


        /// <summary>
        /// The row itself, not the list, is passed as the sender here.
        /// </summary>
        private void fireAfterDeleteEvent(BindableDTO currentItem)
        {
            if (OnAfterDeleteRow != null)
            {
                DataSourceEventArgs args = new DataSourceEventArgs(currentItem);
                OnAfterDeleteRow(currentItem, args);
            }
            else if (ParentDS != null)
                ParentDS.fireAfterDeleteEvent(currentItem);
        }


        /// <summary>
        /// Collects the row and then each ParentRow up to the top, skipping rows already in the
        /// list.
        /// </summary>
        private void getHierachyRows(BindableDTO newObject, IList<BindableDTO> hierachyRows)
        {
            BindableDTO row = newObject;
            if (!hierachyRows.Contains(row))
            {
                hierachyRows.Add(row);
            }

            if (newObject.ParentRow != null)
            {
                getHierachyRows(newObject.ParentRow, hierachyRows);
            }
        }
        #endregion
    }


}
