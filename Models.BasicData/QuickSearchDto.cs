/*
 * Carries a quick-search flag, its search text and a paging request for a list query.
 */
using SST.ExtensionMethods.Paging;

namespace Models.BasicData
{
    public class BasicQuickSearchDto
    {
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public PagingRequest PagingRequest { get; set; }
    }
}
