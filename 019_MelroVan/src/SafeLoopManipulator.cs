using System;
using System.Collections.Generic;

namespace MelroVan
{
    /// <summary>
    /// This class solved problem of collection modification and looping
    /// in a single loop
    /// usage:
    /// 
    /// delegate void myDelegate(object sender,SafeLoopEventArgs args);
    /// //init
    /// List<string> list = new List<string>();
    /// //retrieve the loop manipulator
    /// SafeLoopManipulator<string> loopManipulator = new SafeLoopManipulator<string>(list);
    /// loopManipulator.LoopItemProcessing += new EventHandler<SafeLoopEventArgs>(customerLoopManipulator_LoopItemProcessing);
    /// //start looping
    /// loopManipulator.StartLoop();
    /// </summary>
    public class SafeLoopManipulator<T>
    {
        public event EventHandler<SafeLoopEventArgs<T>> LoopItemProcessing;

        /// <summary>
        /// One wrapper per item taken when constructed; items added to the original list afterwards
        /// are never visited.
        /// </summary>
        IList<LoopItem<T>> _listLoop;

        IList<T> _removedItems;

        /// <summary>
        /// StartLoop never changes this list; removed items are only recorded in ManipulatedItems.
        /// </summary>
        IList<T> _originalList;
        public SafeLoopManipulator(IList<T> list)
        {
            _originalList = list;
            _removedItems = new List<T>();
            _listLoop = new List<LoopItem<T>>();
            foreach (T item in list)
            {
                _listLoop.Add(LoopItem<T>.Create(item));
            }
        }
        /// <summary>
        /// start the loop
        /// </summary>
        public void StartLoop()
        {
            // A handler is required because every item is processed only through it.
            if (LoopItemProcessing == null)
                throw new MelroVanException("event LoopItemProcessing can not be null");
            // Clears Hit flags and earlier removals so each StartLoop run visits every item again.
            reset();

            bool isChanged = false;
            // Repeats passes until one finishes without a manipulation, or EndLoop is set.
            do
            {
                isChanged = false;
                //loop for the current array list
                SafeLoopEventArgs<T> arg;
                foreach (LoopItem<T> item in _listLoop)
                {
                    // Already handled in an earlier pass, so a restart after a manipulation skips
                    // processed items.
                    if (item.Hit)
                        continue;
                    //flag this item
                    item.Hit = true;
                    //initial event params
                    arg = new SafeLoopEventArgs<T>(item.Item);
                    //fire the process event
                    if (LoopItemProcessing != null)
                        LoopItemProcessing(this, arg);
                    //check if loop item manipualtion
                    if (arg.CollectionManipulated)
                    {
                        //collection manipulated
                        _removedItems.Add(item.Item );//record for deletion

                        //check for stop looping
                        if (arg.EndLoop)
                        {
                            //no more looping
                            break;
                        }
                        else
                            isChanged = true;
                    }
                    else if (arg.EndLoop)
                    { break; }
                    // Leave the foreach after a manipulation and begin a new pass, which resumes
                    // at the first unvisited item.
                    if (isChanged)
                        break;
                }

            } while (isChanged);

        }

        /// <summary>
        /// initiale flag
        /// </summary>
        private void reset()
        {
            _removedItems.Clear();
            foreach (LoopItem<T> item in _listLoop)
            {
                item.Hit = false;
            }
        }
        /// <summary>
        /// Pairs an item with its visited flag; Hit persists across passes within one StartLoop.
        /// </summary>
        private class LoopItem<T1>
        {
            public T1 Item;
            public bool Hit = false;
            private LoopItem(T1 item)
            {
                this.Item = item;
            }
            public static LoopItem<T1> Create(T1 item)
            {
                return new LoopItem<T1>(item);
            }
        }
        /// <summary>
        /// all removed items from the original list if the collection was
        /// manipulated
        /// </summary>
        public IList<T> ManipulatedItems
        {
            // Items whose handler set CollectionManipulated, in processing order; emptied by each
            // StartLoop.
            get { return _removedItems; }
        }
    }

    public class SafeLoopEventArgs<T> : EventArgs
    {
        public SafeLoopEventArgs(T obj)
        {
            Item = obj;
        }
        T _item;
        public T Item
        {
            get { return _item; }
            set { _item = value; }
        }
        /// <summary>
        /// Both flags start false, so a handler that sets neither simply moves on to the next item.
        /// </summary>
        bool _manipulated=false ;
        /// <summary>
        /// did collection manipulated
        /// </summary>
        public bool CollectionManipulated
        {
            get { return _manipulated; }
            set { _manipulated = value; }
        }
        bool _endLoop=false ;
        /// <summary>
        /// to end loop or not
        /// </summary>
        public bool EndLoop
        {
            get { return _endLoop; }
            set { _endLoop = value; }
        }
    }
}
