// Stand-in for an NMS video server (the real one cannot be had here): serves the streams of a JSON
// data file over the BSON command protocol on 127.0.0.1.
// Usage: dotnet run --project stubs/NmsServer -- [--port 5555] [--data streams.json]
using NmsServer;

var port = 5555;
var dataPath = Path.Join(AppContext.BaseDirectory, "streams.json");
for (var i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--port": port = int.Parse(args[i + 1]); break;
        case "--data": dataPath = args[i + 1]; break;
    }
}

using var server = new NmsStandInServer(NmsData.Load(dataPath));
server.Start(port);
Console.WriteLine($"NMS stand-in listening on 127.0.0.1:{server.Port} with {server.Data.Streams.Count} streams");
await Task.Delay(Timeout.Infinite);
