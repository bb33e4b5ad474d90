// Stand-in for the vendor's update feed (the real one cannot be had here). It serves on 127.0.0.1
// the newest version of each program it is given, and for each a package: a shell script that
// records "<program> <version>" in installed.txt beside itself when it runs.
// Usage: dotnet run --project stubs/UpdateFeed -- --urls http://127.0.0.1:5080 --Versions:Soltatix.Api 2.0.0 --Versions:Soltatix.App 2.0.0
using UpdateFeed;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
app.MapUpdateFeed(app.Configuration.GetSection("Versions").Get<Dictionary<string, string>>() ?? []);
app.Run();
