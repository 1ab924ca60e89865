/*
 * A base class for search services whose overridable helpers build index names and clients.
 * BuildClient pings the server first and throws if it cannot be reached.
 */
using Nest;
using GALREVAN.Framework.ElasticSearch.Configs;

namespace GALREVAN.Framework.ElasticSearch;

public class ElasticSearchServiceBase
{
    public ElasticSearchServiceBase()
    {
    }
    
    protected virtual string BuildIndexName(ElasticSearchSettings settings)
    {
        return ElasticUtils.BuildIndexName(settings);
    }

    protected virtual async Task<ElasticClient> BuildClient(ElasticSearchSettings settings)
    {
        var esClient = ElasticUtils.BuildClient(settings);
        await ElasticUtils.TryConnectToES(esClient);
        return esClient;
    }
}
