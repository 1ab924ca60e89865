/*
 * Builds lowercase index names and NEST clients from settings, and checks that a server is
 * reachable with a ping. It also turns free text into keys by stripping accents and punctuation.
 */
using Nest;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.ElasticSearch.Configs;
using Elasticsearch.Net;

namespace GALREVAN.Framework.ElasticSearch;

public class ElasticUtils
{
    public static string BuildIndexName(ElasticSearchSettings settings)
    {
        if (settings == null)
        {
            return string.Empty;
        }
        
        // A null settings object or an empty name gives an empty string. ToLower uses the current
        // culture.
        return string.IsNullOrEmpty(settings.IndexName) ? string.Empty : settings.IndexName.ToLower();
    }

    public static ElasticClient BuildClient(ElasticSearchSettings settings)
    {
        if (settings == null)
        {
            return null;
        }

        IConnectionPool connectionPool;
        var urls = settings.ElasticSearchUrl.Split(new[] { ',', ';' })
                                                                .Where(x => !string.IsNullOrEmpty(x))
                                                                .Select(x => new Uri(x))
                                                                .ToList();
            
        if (!urls.Any())
        {
            // Null is returned rather than thrown, so callers must check for it.
            return null;
        }

        if (urls.Count == 1)
        {
            connectionPool = new SingleNodeConnectionPool(urls[0]);
        }
        else
        {
            // The second argument makes the static pool randomize node order across several nodes.
            connectionPool = new StaticConnectionPool(urls, true);
        }

        var connectionSettings = new ConnectionSettings(connectionPool, new HttpConnection());

        return new ElasticClient(connectionSettings);
    }

    public static async Task TryConnectToES(ElasticClient elasticClient)
    {
        var pingResponse = await elasticClient.PingAsync();
        if (!pingResponse.IsValid)
        {
            throw new Exception("Cannot connect to the ES server .");
        }
    }

    public static string BuildKey(string originalKey)
    {
        // For example, "Đà-Nẵng_1" loses its accents to become "Da-Nang_1", keeps hyphens and
        // underscores through the filter, and then loses its hyphens to become "DaNang_1".
        return Utils.RemoveSpecialCharacters(Utils.RemoveVietnameseSign(originalKey)).Replace("-", "");
    }
}
