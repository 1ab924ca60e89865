// A stand-in for an Elasticsearch 7 server: the version, the ping, and a _search that pages
// over all the documents of an index (from, size) and evaluates no queries.
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

namespace ElasticsearchStub;

public class StubServer : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly JsonObject _indices;

    public StubServer(string url, string documentsFile)
    {
        _indices = JsonNode.Parse(File.ReadAllText(documentsFile)).AsObject();
        _listener.Prefixes.Add(url);
        _listener.Start();
        _ = Task.Run(Serve);
    }

    public void Dispose() => _listener.Close();

    private async Task Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch { return; }

            var (status, body) = Answer(context.Request);
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.Headers["X-Elastic-Product"] = "Elasticsearch";
            await response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(body.ToJsonString()));
            response.Close();
        }
    }

    private (int, JsonNode) Answer(HttpListenerRequest request)
    {
        var path = request.Url.AbsolutePath.Trim('/').Split('/');
        if (path[0] == "")
        {
            var version = new JsonObject { ["number"] = "7.17.5", ["build_flavor"] = "default" };
            return (200, new JsonObject { ["version"] = version, ["tagline"] = "You Know, for Search" });
        }
        // Any path whose first segment names a known index is answered as a paged search, whatever
        // follows and whatever the method, unlike Elasticsearch, which routes by endpoint.
        if (!_indices.TryGetPropertyValue(path[0], out var documents))
        {
            return (404, Error("index_not_found_exception"));
        }

        var search = request.HasEntityBody ? JsonNode.Parse(request.InputStream) : null;
        var query = search?["query"]?.AsObject();
        if (query != null && (query.Count != 1 || !query.ContainsKey("match_all")))
        {
            return (400, Error("parsing_exception"));
        }

        var from = (int?)search?["from"] ?? 0;
        var size = (int?)search?["size"] ?? 10;
        var hits = documents.AsArray().Select((document, i) => (JsonNode)new JsonObject
        {
            ["_index"] = path[0], ["_id"] = $"{i + 1}", ["_source"] = document.DeepClone()
        });
        // The total holds only a value, without the relation field that Elasticsearch 7 also
        // returns.
        var total = new JsonObject { ["value"] = documents.AsArray().Count };
        return (200, new JsonObject { ["hits"] = new JsonObject { ["total"] = total, ["hits"] = new JsonArray([.. hits.Skip(from).Take(size)]) } });
    }

    private static JsonObject Error(string type)
    {
        return new JsonObject { ["error"] = new JsonObject { ["type"] = type } };
    }
}
