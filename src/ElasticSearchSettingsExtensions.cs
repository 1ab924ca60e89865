/*
 * Exposes the index-name and client builders of ElasticUtils as extension methods on
 * ElasticSearchSettings, passing the settings straight through.
 */
using Nest;
using GALREVAN.Framework.ElasticSearch.Configs;

namespace GALREVAN.Framework.ElasticSearch;

public static class ElasticSearchSettingsExtensions
{
    public static string BuildIndexName(this ElasticSearchSettings settings)
    {
        return ElasticUtils.BuildIndexName(settings);
    }
    
    public static ElasticClient BuildClient(this ElasticSearchSettings settings)
    {
        return ElasticUtils.BuildClient(settings);
    }
}
