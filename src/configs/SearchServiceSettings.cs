/*
 * A shared node URL string plus an array of per-application index settings.
 */
namespace GALREVAN.Framework.ElasticSearch.Configs;

public class SearchServiceSettings
{
    public string ElasticSearchUrl { get; set; }
    public ElasticSearchSetting[] ElasticSearchSettings { get; set; }
}
