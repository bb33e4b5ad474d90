using Microsoft.AspNetCore.Authorization;
using Soltatix.Api.Db;
using Soltatix.Api.Extensions;
using Soltatix.Integrations.NmsVss.Services.Client;
using Soltatix.Utils;
using Upload.Core;

SoltatixDirectories.EnsureFilesDirectoryExists();

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddSoltatixDb(builder.Configuration);
builder.Services.AddSoltatixAuth(builder.Configuration);
builder.Services.AddAllDependenciesFromAssemblyContaining<Program>();
builder.Services.AddAllDependenciesFromAssemblyContaining<NmsClientFactory>();
builder.Services.AddAllAppSettingsFromAssemblyContaining<Program>(builder.Configuration);
builder.Services.AddSingleton(new StorageManager(Path.Join(SoltatixDirectories.FilesRootDirectory, "Uploads")));
builder.Services.AddControllers();
// Every endpoint needs a bearer token unless it allows anonymous callers, as Login does.
builder.Services.AddAuthorization(options =>
    options.FallbackPolicy = new AuthorizationPolicyBuilder().RequireAuthenticatedUser().Build());

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    // Creates the database file with its seed (the sysadmin user and its permissions) on first start.
    scope.ServiceProvider.GetRequiredService<SoltatixDb>().Database.EnsureCreated();
}

app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();

app.Run();

public partial class Program;
