/*
 * Holds one page request: the filter text, sort text, page number and page size.
 */
namespace Common {
    public class PagingParameter {
        /// <summary>
        /// This constructor leaves PagingActive false; callers that want paging applied must set it
        /// separately.
        /// </summary>
        public PagingParameter(string whereClause, string orderby, int pageNo, int pageSize)
            : this() {
            WhereClause = whereClause;
            Orderby = orderby;
            PageNo = pageNo;
            PageSize = pageSize;
        }

        public PagingParameter() {
        }

        public bool PagingActive { get; set; }
        public string WhereClause { get; set; }
        public string Orderby { get; set; }
        public int PageNo { get; set; }
        public int PageSize { get; set; }
    }
}
