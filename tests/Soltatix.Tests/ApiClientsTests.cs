/*
 * Checks that Refit's RestService builds the generated IBranchesApiClient implementation and that
 * this client can create and read back a branch on the shared server with a bearer token. The same
 * client built without a token gets 401.
 */
using Refit;
using Soltatix.ApiClients.Declarations;
using Soltatix.ApiProtocol.Branch;
using Xunit;

namespace Soltatix.Tests;

[Collection("server")]
public class ApiClientsTests(ServerFixture server)
{
    [Fact]
    public async Task RestService_UsesTheCheckedInClients_AgainstTheServer()
    {
        var token = await server.Login();
        // The getter hands Refit the token from server.Login on every request, and Refit sends it
        // in the Authorization header.
        var settings = new RefitSettings { AuthorizationHeaderValueGetter = (_, _) => ValueTask.FromResult(token) };
        var branches = RestService.For<IBranchesApiClient>(server.Address.ToString().TrimEnd('/'), settings);
        // Asserting the full type name ties the test to the generated class for this interface, so
        // renaming the interface or its namespace changes this string.
        Assert.Equal("Refit.Implementation.GeneratedSoltatix_ApiClients+SoltatixApiClientsDeclarationsIBranchesApiClient", branches.GetType().FullName);

        var name = $"Refit {Guid.NewGuid():N}";
        var created = await branches.Create(new BranchRequestDto { Name = name });
        Assert.True(created.IsSuccessful);
        Assert.Equal(name, (await branches.GetById(created.Content!.Id)).Content!.Name);

        // No RefitSettings means no header getter, so the server must refuse the call.
        var unauthorized = await RestService.For<IBranchesApiClient>(server.Address.ToString().TrimEnd('/')).GetAll();
        Assert.Equal(System.Net.HttpStatusCode.Unauthorized, unauthorized.StatusCode);
    }
}
