/*
 * Wraps the base class's client builder and index-name builder in one call that returns both for
 * the given settings.
 */
using Nest;
using GALREVAN.Framework.ElasticSearch;
using GALREVAN.Framework.ElasticSearch.Configs;

namespace Example;

public class ProductSearchService : ElasticSearchServiceBase
{
    public async Task<(ElasticClient Client, string IndexName)> Connect(ElasticSearchSettings settings)
    {
        return (await BuildClient(settings), BuildIndexName(settings));
    }
}
