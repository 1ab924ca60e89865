/*
 * Connection settings: a string of one or more node URLs, plus an index name.
 */
namespace GALREVAN.Framework.ElasticSearch.Configs;

public class ElasticSearchSettings
{
    public string ElasticSearchUrl { get; set; }
    public string IndexName { get; set; }
}
