/*
 * Per-application settings: an application id, an index name and an index prefix.
 */
namespace GALREVAN.Framework.ElasticSearch.Configs;

public class ElasticSearchSetting
{
    public string ApplicationId { get; set; }
    public string IndexName { get; set; }
    public string IndexPrefix { get; set; }
}
