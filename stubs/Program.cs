// Starts the Elasticsearch stand-in over a documents file, on a URL.
using var server = new ElasticsearchStub.StubServer(args[1], args[0]);
Console.WriteLine($"Elasticsearch stand-in listening on {args[1]}");
await Task.Delay(Timeout.Infinite);
