/*
 * Connects to the Elasticsearch URL given as the first argument and prints page 1 of products,
 * three per page, with each name and the key built from it. It then asks for the same page through
 * the response-keeping call and prints its counts, plus how many documents that response holds.
 */
using Nest;
using Example;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.ElasticSearch;
using GALREVAN.Framework.ElasticSearch.Configs;

var settings = new ElasticSearchSettings { ElasticSearchUrl = args[0], IndexName = "Products" };
var (client, indexName) = await new ProductSearchService().Connect(settings);
var request = new PaginationRequest { CurrentPage = 1, PageSize = 3 };

var page = await client.GetPagedAsync<Product>(new SearchRequest(indexName), request);
Console.WriteLine($"Page {page.CurrentPage}/{page.TotalPages}, size {page.PageSize}: {page.NumberOfRecords} of {page.TotalRecords}");
foreach (var product in page.Content)
{
    Console.WriteLine($"  {product.Name}, key {ElasticUtils.BuildKey(product.Name)}");
}

// The cast assumes that GetPagedResponseAsync returns a SearchPagination<Product>, because only
// that type exposes SearchResponse; the tests make the same cast.
var response = (SearchPagination<Product>)await client.GetPagedResponseAsync<Product>(new SearchRequest(indexName), request);
Console.WriteLine($"Response page {response.CurrentPage}/{response.TotalPages}, size {response.PageSize}: " +
                  $"{response.NumberOfRecords} of {response.TotalRecords}, {response.SearchResponse.Documents.Count} here");
