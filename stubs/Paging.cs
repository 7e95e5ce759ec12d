// Stand-in for SST.ExtensionMethods.Paging: the page a search asks for (page numbers from 1).
using System.Linq;

namespace SST.ExtensionMethods.Paging
{
    public class PagingRequest
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    public static class PagingExtensions
    {
        public static IQueryable<T> Paging<T>(this IQueryable<T> query, PagingRequest request)
        {
            return request == null ? query : query.Skip((request.PageNumber - 1) * request.PageSize).Take(request.PageSize);
        }
    }
}
