/*
 * Runs an Elasticsearch search with offset paging worked out from a page number and page size,
 * then wraps the result in a Pagination. Both methods write From and Size onto the caller's
 * request object, await the search, and throw if the response is invalid. They then work out the
 * page totals. One method returns the documents as Content. The other returns a SearchPagination
 * that keeps the whole response.
 */
using Nest;
using GALREVAN.Framework.Common;

namespace GALREVAN.Framework.ElasticSearch
{
    public static class ElasticClientExtensions
    {
        public static async Task<Pagination<T>> GetPagedAsync<T>(this ElasticClient esClient, ISearchRequest searchRequest, PaginationRequest paginationRequest) where T : class
        {
            // Converts a one-based page to an offset: page 3 with size 20 gives From 40 and Size
            // 20. Both values must be set, because the .Value reads below throw on null.
            searchRequest.From = (paginationRequest.CurrentPage - 1) * paginationRequest.PageSize;
            searchRequest.Size = paginationRequest.PageSize;
            
            var searchResult = await esClient.SearchAsync<T>(searchRequest);
            if (!searchResult.IsValid)
            {
                // The exception text is the response's own string form, which carries its debug
                // details.
                throw new Exception(searchResult.ToString());
            }

            var totalRecords = (int)searchResult.Total;
            // Rounds the page count up: 45 records at size 20 gives 2.25, so 3 pages, and 0
            // records gives 0 pages.
            var totalPages = (int)Math.Ceiling((float)totalRecords / paginationRequest.PageSize.Value);
            var result = searchResult.Documents.ToList();
            
            return new Pagination<T>
            {
                CurrentPage = paginationRequest.CurrentPage.Value,
                Content = result,
                NumberOfRecords = result.Count(),
                PageSize = paginationRequest.PageSize.Value,
                TotalPages = totalPages,
                TotalRecords = totalRecords
            };
        }

        public static async Task<Pagination<ISearchResponse<T>>> GetPagedResponseAsync<T>(this ElasticClient esClient, ISearchRequest searchRequest, PaginationRequest paginationRequest) where T : class
        {
            searchRequest.From = (paginationRequest.CurrentPage - 1) * paginationRequest.PageSize;
            searchRequest.Size = paginationRequest.PageSize;
            
            var searchResult = await esClient.SearchAsync<T>(searchRequest);
            if (!searchResult.IsValid)
            {
                throw new Exception(searchResult.ToString());
            }

            var totalRecords = (int)searchResult.Total;
            var totalPages = (int)Math.Ceiling((float)totalRecords / paginationRequest.PageSize.Value);
            
            // Content is left unset here, so the hits are read through SearchResponse.
            return new SearchPagination<T>(searchResult)
            {
                CurrentPage = paginationRequest.CurrentPage.Value,
                NumberOfRecords = totalRecords,
                PageSize = paginationRequest.PageSize.Value,
                TotalPages = totalPages,
                TotalRecords = totalRecords
            }; 
        }
    }
}
