using System.Net;
using System.Net.Sockets;
using ElasticsearchStub;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.ElasticSearch.Configs;
using Nest;
using Xunit;
using Document = System.Collections.Generic.Dictionary<string, object>;

namespace GALREVAN.Framework.ElasticSearch.Tests;

public class StubbedServerTests : IDisposable
{
    private readonly string _documentsFile = Path.GetTempFileName();
    private readonly ElasticSearchSettings _settings = new() { ElasticSearchUrl = FreeUrl(), IndexName = "Items" };
    private readonly StubServer _server;

    public StubbedServerTests()
    {
        // One index named items holds five documents whose n runs from 1 to 5; the paging
        // expectations below are counted from this list.
        File.WriteAllText(_documentsFile, "{\"items\":[{\"n\":1},{\"n\":2},{\"n\":3},{\"n\":4},{\"n\":5}]}");
        _server = new StubServer(_settings.ElasticSearchUrl, _documentsFile);
    }

    public void Dispose()
    {
        _server.Dispose();
        File.Delete(_documentsFile);
    }

    [Fact]
    public async Task ConnectsOnlyWhereTheServerAnswers()
    {
        var client = await new ItemService().Connect(_settings);
        Assert.True((await client.PingAsync()).IsValid);

        // This port is freshly freed and never listened on, so nothing answers and the connection
        // attempt has to fail.
        var nowhere = new ElasticSearchSettings { ElasticSearchUrl = FreeUrl() }.BuildClient();
        var error = await Assert.ThrowsAsync<Exception>(() => ElasticUtils.TryConnectToES(nowhere));
        Assert.Equal("Cannot connect to the ES server .", error.Message);
    }

    [Fact]
    public async Task GetPagedAsyncReturnsTheAskedPageAndThrowsForAMissingIndex()
    {
        var request = new PaginationRequest { CurrentPage = 2, PageSize = 2 };
        var page = await _settings.BuildClient().GetPagedAsync<Document>(new SearchRequest("items"), request);

        // With five documents and pages of two, page 2 covers positions 2 and 3, so n is 3 and 4,
        // and the total page count is ceil(5/2) = 3.
        Assert.Equal(new[] { 3, 4 }, page.Content.Select(d => Convert.ToInt32(d["n"])));
        Assert.Equal((2, 2, 2, 3, 5), (page.CurrentPage, page.PageSize, page.NumberOfRecords, page.TotalPages, page.TotalRecords));
        await Assert.ThrowsAsync<Exception>(() => _settings.BuildClient().GetPagedAsync<Document>(new SearchRequest("missing"), request));
    }

    [Fact]
    public async Task GetPagedResponseAsyncHoldsTheLastPageResponse()
    {
        var request = new PaginationRequest { CurrentPage = 3, PageSize = 2 };
        var page = (SearchPagination<Document>)await _settings.BuildClient().GetPagedResponseAsync<Document>(new SearchRequest("items"), request);

        // Page 3 starts at position 4, where only the fifth document remains, so the response
        // holds exactly one.
        Assert.Equal(5, Convert.ToInt32(Assert.Single(page.SearchResponse.Documents)["n"]));
        Assert.Equal((3, 2, 3), (page.CurrentPage, page.PageSize, page.TotalPages));
    }

    /// <summary>
    /// Binding port 0 makes the system pick an unused port, which is read and then released;
    /// HttpListener prefixes must end in a slash.
    /// </summary>
    private static string FreeUrl()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return $"http://127.0.0.1:{port}/";
    }

    private class ItemService : ElasticSearchServiceBase
    {
        public Task<ElasticClient> Connect(ElasticSearchSettings settings) => BuildClient(settings);
    }
}
