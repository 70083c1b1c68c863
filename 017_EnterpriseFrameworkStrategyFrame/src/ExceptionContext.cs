/*
 * Collects exceptions raised during strategy loading. Mode tells the catching code whether to
 * rethrow (Throw, the default) or only record them (Silent).
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EnterpriseFramework.StrategyFramework
{
    public class ExceptionContext
    {
        public ExceptionMode Mode { get; set; }
        private List<Exception> _list;

        internal ExceptionContext(ExceptionContext ctx)
            :this()
        {
            // Copies the entries into this object's own list, so errors added later to either
            // context stay out of the other.
            _list.AddRange(ctx._list);
            this.Mode = ctx.Mode;
        }


        internal void AddException(Exception ex)
        {
            _list.Add(ex);
        }


        public ExceptionContext()
        {
            Mode = ExceptionMode.Throw;
            _list = new List<Exception>();
        }

        public ReadOnlyCollection<Exception> Exceptions
        {
            get { return new ReadOnlyCollection<Exception>(_list); }
        }

        public bool HasException
        {
            get { return _list.Count != 0; }
        }

    }
}
