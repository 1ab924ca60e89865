/*
 * A Pagination variant that keeps the whole search response, set once in the constructor and
 * read-only afterwards.
 */
using Nest;
using GALREVAN.Framework.Common;

namespace GALREVAN.Framework.ElasticSearch
{
    public class SearchPagination<T> : Pagination<ISearchResponse<T>> where T: class
    {
        public SearchPagination(ISearchResponse<T> searchResponse)
        {
            SearchResponse = searchResponse;
        }

        public ISearchResponse<T> SearchResponse { get; }
    }
}
