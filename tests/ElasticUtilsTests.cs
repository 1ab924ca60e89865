/*
 * Checks the settings and key helpers without any server. Index names come out lowercased, and
 * empty for empty or null settings. The connection pool is picked by how many URLs the setting
 * lists. Keys lose diacritics, spaces and punctuation.
 */
using Elasticsearch.Net;
using GALREVAN.Framework.ElasticSearch.Configs;
using Xunit;

namespace GALREVAN.Framework.ElasticSearch.Tests;

public class ElasticUtilsTests
{
    [Fact]
    public void BuildIndexNameLowercasesTheNameAndIsEmptyWithoutOne()
    {
        Assert.Equal("products", new ElasticSearchSettings { IndexName = "Products" }.BuildIndexName());
        Assert.Equal("", new ElasticSearchSettings { IndexName = "" }.BuildIndexName());
        Assert.Equal("", ((ElasticSearchSettings)null).BuildIndexName());
    }

    [Fact]
    public void BuildClientPicksThePoolByTheNumberOfUrls()
    {
        var single = new ElasticSearchSettings { ElasticSearchUrl = "http://127.0.0.1:9201" }.BuildClient();
        Assert.IsType<SingleNodeConnectionPool>(single.ConnectionSettings.ConnectionPool);

        // Commas and semicolons both separate URLs and the trailing empty entry is not counted, so
        // two nodes are expected.
        var several = new ElasticSearchSettings { ElasticSearchUrl = "http://127.0.0.1:9201,http://127.0.0.1:9202;" }.BuildClient();
        Assert.Equal(2, Assert.IsType<StaticConnectionPool>(several.ConnectionSettings.ConnectionPool).Nodes.Count);

        // A setting holding only a separator lists no URL, so no client is built.
        Assert.Null(new ElasticSearchSettings { ElasticSearchUrl = ";" }.BuildClient());
        Assert.Null(((ElasticSearchSettings)null).BuildClient());
    }

    [Fact]
    public void BuildKeyDropsSignsSpacesAndPunctuation()
    {
        // Đ and đ become D and d and accents drop; the underscore and digit stay, while the
        // spaces, hyphen, comma and exclamation mark go.
        Assert.Equal("HaNoiDANANGda_1", ElasticUtils.BuildKey("Hà Nội - ĐÀ NẴNG, đà_1!"));
    }
}
