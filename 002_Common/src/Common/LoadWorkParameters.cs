/*
 * Carries the values handed to an ILoadWork owner when a work item is loaded: the item id and
 * date, browse mode, form name, and untyped portal, folder and position objects.
 */
namespace Common
{
    using System;

    public class LoadWorkParameters {
        public object CartableFolderHolder { set; get; }
        public object CurrentPortal { set; get; }
        public object ActiveCurrentPositionAssignment { get; set; }

        public long ptl_Work_Id { set; get; }
        public DateTime? ptl_Work_Date { set; get; }
        public bool BrowseMode { set; get; }
        public string FormName { get; set; }
        public ILoadWork Owner { get; set; }
    }
}
