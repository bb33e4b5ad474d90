// Stand-in for the vendor's update feed: the two endpoints that Soltatix.Utils.Helpers.UpdateFeed asks.
namespace UpdateFeed;

public static class UpdateFeedEndpoints
{
    /// <summary>
    /// Maps GET /{program}/latest and GET /{program}/{version}/package for the given newest versions.
    /// </summary>
    public static void MapUpdateFeed(this IEndpointRouteBuilder endpoints, IReadOnlyDictionary<string, string> versions)
    {
        endpoints.MapGet("/{program}/latest", (string program) =>
            versions.TryGetValue(program, out var version)
                ? Results.Json(new { newVersion = version })
                : Results.NotFound());

        endpoints.MapGet("/{program}/{version}/package", (string program, string version) =>
            versions.TryGetValue(program, out var newest) && newest == version
                ? Results.Text($"#!/bin/sh\necho \"{program} {version}\" >> \"$(dirname \"$0\")/installed.txt\"\n", "text/x-shellscript")
                : Results.NotFound());
    }
}
