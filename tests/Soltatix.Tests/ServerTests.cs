/*
 * Integration tests that call the real server's HTTP API through clients from the shared
 * ServerFixture, signed in as the built-in administrator or as users the tests create. Each test
 * makes its own uniquely named branches, departments, employees and servers, so the tests can
 * share one running server and database without clashing. Ok<T> is the common step: it awaits a
 * request, requires 200 and reads the JSON body. Some tests use the server's dependency-injection
 * container to seed rows or inspect stored data directly. Other tests read the results back over
 * HTTP.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using NmsServer;
using Soltatix.Api.Db;
using Soltatix.Api.Repositories;
using Soltatix.ApiProtocol.Branch;
using Soltatix.ApiProtocol.Department;
using Soltatix.ApiProtocol.Employee;
using Soltatix.ApiProtocol.MonitoringWindow;
using Soltatix.ApiProtocol.NmsServer;
using Soltatix.ApiProtocol.Permission;
using Soltatix.ApiProtocol.UserDtos;
using Soltatix.Models.Entities;
using Soltatix.Utils.Dtos;
using Soltatix.Utils.Helpers;
using Xunit;

namespace Soltatix.Tests;

/// <summary>
/// Every controller of the real server, called over HTTP as the desktop client calls it.
/// </summary>
[Collection("server")]
public class ServerTests(ServerFixture server)
{
    /// <summary>
    /// Appends a 32-digit hex GUID and keeps the first 20 characters. For example, "Branch" keeps
    /// "Branch " plus 13 hex digits, and "Department" keeps 9 hex digits, which is enough to keep
    /// names apart across runs against the same database.
    /// </summary>
    private static string Unique(string name) => $"{name} {Guid.NewGuid():N}"[..20];

    /// <summary>
    /// The status is checked before the body is read, so a refused request fails as a status
    /// mismatch and not as a JSON error. The null-forgiving operator assumes every 200 response
    /// carries a body.
    /// </summary>
    private async Task<T> Ok<T>(Task<HttpResponseMessage> request)
    {
        var response = await request;
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return (await response.Content.ReadFromJsonAsync<T>())!;
    }

    [Fact]
    public async Task SignIn_GivesATokenForMe_AndRefusesAWrongPassword()
    {
        // SignedInClient with no arguments signs in with the sysadmin account set in
        // ServerFixture.
        using var client = await server.SignedInClient();
        var me = await Ok<UserResponseDto>(client.GetAsync("/Api/Auth/Me"));
        Assert.Equal("sysadmin", me.Username);
        // The administrator is expected to hold the wildcard write key for branches, among others.
        Assert.Contains(me.Permissions, p => p.Key == "Branch.*.Write");

        // A client without a bearer token gets 401 on protected routes, and a wrong password also
        // gets 401 rather than a validation status.
        using var anonymous = server.CreateClient();
        Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.GetAsync("/Api/Auth/Me")).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.GetAsync("/Api/Branches")).StatusCode);
        var wrong = await anonymous.PostAsJsonAsync("/Api/Auth/Login", new { username = "sysadmin", password = "nope" });
        Assert.Equal(HttpStatusCode.Unauthorized, wrong.StatusCode);
    }

    [Fact]
    public async Task Branches_Crud_RefusesADuplicateName()
    {
        using var client = await server.SignedInClient();
        var name = Unique("Branch");
        var created = await Ok<BranchResponseDto>(client.PostAsJsonAsync("/Api/Branches", new BranchRequestDto { Name = name }));
        // A second create with the same name is refused with 409 Conflict.
        Assert.Equal(HttpStatusCode.Conflict, (await client.PostAsJsonAsync("/Api/Branches", new BranchRequestDto { Name = name })).StatusCode);

        Assert.Contains(await Ok<List<BranchResponseDto>>(client.GetAsync("/Api/Branches")), b => b.Id == created.Id);
        var renamed = await Ok<BranchResponseDto>(client.PutAsJsonAsync($"/Api/Branches/{created.Id}", new BranchRequestDto { Name = name + "x" }));
        Assert.Equal(name + "x", renamed.Name);
        // A name that is only whitespace counts as blank and is refused on update with 422.
        Assert.Equal(HttpStatusCode.UnprocessableEntity, (await client.PutAsJsonAsync($"/Api/Branches/{created.Id}", new BranchRequestDto { Name = " " })).StatusCode);

        Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/Api/Branches/{created.Id}")).StatusCode);
        // After a delete, reading the same id gives 404.
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/Api/Branches/{created.Id}")).StatusCode);
    }

    [Fact]
    public async Task Departments_Crud_RefusesBlankAndDuplicateNames()
    {
        using var client = await server.SignedInClient();
        var name = Unique("Department");
        var created = await Ok<DepartmentResponseDto>(client.PostAsJsonAsync("/Api/Departments", new DepartmentRequestDto { Name = name }));
        Assert.Equal(HttpStatusCode.Conflict, (await client.PostAsJsonAsync("/Api/Departments", new DepartmentRequestDto { Name = name })).StatusCode);
        // An empty name on create is refused with 422, the same as a blank name on update.
        Assert.Equal(HttpStatusCode.UnprocessableEntity, (await client.PostAsJsonAsync("/Api/Departments", new DepartmentRequestDto { Name = "" })).StatusCode);

        var renamed = await Ok<DepartmentResponseDto>(client.PutAsJsonAsync($"/Api/Departments/{created.Id}", new DepartmentRequestDto { Name = name + "x" }));
        Assert.Equal(name + "x", (await Ok<DepartmentResponseDto>(client.GetAsync($"/Api/Departments/{renamed.Id}"))).Name);
        Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/Api/Departments/{created.Id}")).StatusCode);
        // Deleting an id that is already gone gives 404, not 200.
        Assert.Equal(HttpStatusCode.NotFound, (await client.DeleteAsync($"/Api/Departments/{created.Id}")).StatusCode);
    }

    /// <summary>
    /// Creates a fresh branch and department for tests that need valid foreign keys. These rows are
    /// not deleted afterwards.
    /// </summary>
    private async Task<(int BranchId, int DepartmentId)> BranchAndDepartment(HttpClient client)
    {
        var branch = await Ok<BranchResponseDto>(client.PostAsJsonAsync("/Api/Branches", new BranchRequestDto { Name = Unique("Branch") }));
        var department = await Ok<DepartmentResponseDto>(client.PostAsJsonAsync("/Api/Departments", new DepartmentRequestDto { Name = Unique("Department") }));
        return (branch.Id, department.Id);
    }

    [Fact]
    public async Task Employees_Crud_AndSearch()
    {
        using var client = await server.SignedInClient();
        var (branchId, departmentId) = await BranchAndDepartment(client);
        var name = Unique("Employee");
        var created = await Ok<EmployeeResponseDto>(client.PostAsJsonAsync("/Api/Employees", new EmployeeRequestDto { FullName = name, BranchId = branchId, DepartmentId = departmentId }));
        Assert.Equal(HttpStatusCode.UnprocessableEntity, (await client.PostAsJsonAsync("/Api/Employees", new EmployeeRequestDto { FullName = " ", BranchId = branchId, DepartmentId = departmentId })).StatusCode);

        // The full-name search must return exactly this employee because the name is unique.
        // EscapeDataString is needed because Unique puts a space in the name.
        Assert.Equal([created.Id], (await Ok<List<EmployeeResponseDto>>(client.GetAsync($"/Api/Employees/search?fullName={Uri.EscapeDataString(name)}"))).Select(e => e.Id));
        // Filtering by branch returns exactly one employee because the branch was created just
        // above and holds no one else.
        Assert.Equal([created.Id], (await Ok<List<EmployeeResponseDto>>(client.GetAsync($"/Api/Employees/search?branchId={branchId}"))).Select(e => e.Id));
        Assert.Contains(await Ok<List<EmployeeResponseDto>>(client.GetAsync("/Api/Employees")), e => e.Id == created.Id);

        var updated = await Ok<EmployeeResponseDto>(client.PutAsJsonAsync($"/Api/Employees/{created.Id}", new EmployeeRequestDto { FullName = name + "x", BranchId = branchId, DepartmentId = departmentId }));
        Assert.Equal(name + "x", updated.FullName);
        Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/Api/Employees/{created.Id}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/Api/Employees/{created.Id}")).StatusCode);
    }

    [Fact]
    public async Task EmployeePhotos_UploadListLoadAndDelete()
    {
        using var client = await server.SignedInClient();
        var (branchId, departmentId) = await BranchAndDepartment(client);
        var employee = await Ok<EmployeeResponseDto>(client.PostAsJsonAsync("/Api/Employees", new EmployeeRequestDto { FullName = Unique("Photo"), BranchId = branchId, DepartmentId = departmentId }));

        // Both parts use the form field name "files", so the endpoint receives them as one upload
        // of two photos.
        using var form = new MultipartFormDataContent
        {
            { new ByteArrayContent([1, 2, 3]) { Headers = { ContentType = new MediaTypeHeaderValue("image/png") } }, "files", "a.png" },
            { new ByteArrayContent([4, 5]) { Headers = { ContentType = new MediaTypeHeaderValue("image/png") } }, "files", "b.png" }
        };
        Assert.Equal(HttpStatusCode.OK, (await client.PostAsync($"/Api/Employees/{employee.Id}/photos", form)).StatusCode);

        var photos = (await Ok<EmployeeResponseDto>(client.GetAsync($"/Api/Employees/{employee.Id}"))).Photos;
        Assert.Equal(2, photos.Count);
        // The photo Url is a file URI whose local path is where the server wrote the bytes. The
        // first listed photo must hold the bytes of the first part uploaded.
        Assert.Equal([1, 2, 3], await File.ReadAllBytesAsync(new Uri(photos[0].Url).LocalPath));

        Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/Api/Employees/{employee.Id}/photos/{photos[0].Id}")).StatusCode);
        // Only the second photo is left after the first is deleted.
        Assert.Equal([photos[1].Id], (await Ok<EmployeeResponseDto>(client.GetAsync($"/Api/Employees/{employee.Id}"))).Photos.Select(p => p.Id));
        // A photo cannot be deleted through another employee.
        Assert.Equal(HttpStatusCode.UnprocessableEntity, (await client.DeleteAsync($"/Api/Employees/{employee.Id + 1000}/photos/{photos[1].Id}")).StatusCode);
    }

    /// <summary>
    /// Builds a server request pointing at loopback. Port 0 is what the tests use as an invalid
    /// value, and the password can be overridden to make the sync fail.
    /// </summary>
    private static NmsServerRequestDto NmsServerRequest(int branchId, int port, string password = "secret") =>
        new() { Ip = "127.0.0.1", Port = port, RtspPort = 554, Username = "root", Password = password, BranchId = branchId };

    [Fact]
    public async Task NmsServers_Crud_RefusesAnInvalidModel()
    {
        using var client = await server.SignedInClient();
        var (branchId, _) = await BranchAndDepartment(client);
        var created = await Ok<NmsServerResponseDto>(client.PostAsJsonAsync("/Api/NmsServers", NmsServerRequest(branchId, 5555)));
        // Port 0 fails model validation and gives 422.
        Assert.Equal(HttpStatusCode.UnprocessableEntity, (await client.PostAsJsonAsync("/Api/NmsServers", NmsServerRequest(branchId, 0))).StatusCode);

        var updated = await Ok<NmsServerResponseDto>(client.PutAsJsonAsync($"/Api/NmsServers/{created.Id}", NmsServerRequest(branchId, 5556)));
        Assert.Equal(5556, updated.Port);
        // The same values again change nothing and still succeed; invalid values are refused.
        await Ok<NmsServerResponseDto>(client.PutAsJsonAsync($"/Api/NmsServers/{created.Id}", NmsServerRequest(branchId, 5556)));
        // An update with port 0 is refused the same way as a create.
        Assert.Equal(HttpStatusCode.UnprocessableEntity, (await client.PutAsJsonAsync($"/Api/NmsServers/{created.Id}", NmsServerRequest(branchId, 0))).StatusCode);
        Assert.Contains(await Ok<List<NmsServerResponseDto>>(client.GetAsync("/Api/NmsServers")), s => s.Id == created.Id);
        Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/Api/NmsServers/{created.Id}")).StatusCode);
        // After a delete, the server is no longer readable by id.
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/Api/NmsServers/{created.Id}")).StatusCode);
    }

    [Fact]
    public async Task NmsServerSync_CreatesOneCameraPerMainPath_AndRefreshesWithoutDuplicates()
    {
        var data = NmsData.Load(Path.Join(AppContext.BaseDirectory, "streams.json"));
        using var nms = new NmsStandInServer(data);
        nms.Start();
        using var client = await server.SignedInClient();
        var (branchId, _) = await BranchAndDepartment(client);
        var created = await Ok<NmsServerResponseDto>(client.PostAsJsonAsync("/Api/NmsServers", NmsServerRequest(branchId, nms.Port)));

        var synced = await Ok<NmsServerResponseDto>(client.PostAsync($"/Api/NmsServers/{created.Id}/sync", null));
        // Distinct keeps the first occurrence of each main path in order, and Assert.Equal
        // compares the sequences in order. The sync must therefore produce exactly one camera per
        // distinct path, in the order the data lists them.
        var mainPaths = data.Streams.Select(s => s.PathMain).Distinct().ToList();
        Assert.Equal(mainPaths, synced.Cameras.Select(c => c.NmsMainStreamPath));
        Assert.Equal("Entrance", synced.Cameras.First().Name);

        var resynced = await Ok<NmsServerResponseDto>(client.PostAsync($"/Api/NmsServers/{created.Id}/sync", null));
        // A second sync returns the same camera ids in the same order, so existing cameras are
        // matched and kept, not recreated.
        Assert.Equal(synced.Cameras.Select(c => c.Id), resynced.Cameras.Select(c => c.Id));

        // The response is not checked. Only the stored password changes.
        await client.PutAsJsonAsync($"/Api/NmsServers/{created.Id}", NmsServerRequest(branchId, nms.Port, "wrong"));
        // With the new password, the sync answers 500, so a failure while talking to the NMS is
        // not reported as a client error.
        Assert.Equal(HttpStatusCode.InternalServerError, (await client.PostAsync($"/Api/NmsServers/{created.Id}/sync", null)).StatusCode);
        // An unknown server id gives 404 before any NMS call.
        Assert.Equal(HttpStatusCode.NotFound, (await client.PostAsync("/Api/NmsServers/999999/sync", null)).StatusCode);
    }

    [Fact]
    public async Task MonitoringWindows_Crud_AndCameraAssignment()
    {
        using var client = await server.SignedInClient();
        var (branchId, _) = await BranchAndDepartment(client);
        var nmsServer = await Ok<NmsServerResponseDto>(client.PostAsJsonAsync("/Api/NmsServers", NmsServerRequest(branchId, 5555)));
        // The camera row is inserted through a scoped SoltatixDb. SaveChangesAsync fills
        // camera.Id, which is copied out before the scope and its context are disposed.
        int cameraId;
        using (var scope = server.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<SoltatixDb>();
            var camera = new NmsCamera { Name = "Camera", NmsMainStreamPath = "main", NmsSubStreamPath = "sub", NmsServerId = nmsServer.Id };
            db.NmsCameras.Add(camera);
            await db.SaveChangesAsync();
            cameraId = camera.Id;
        }

        // The window is created as the default with a 2x2 grid.
        var window = await Ok<MonitoringWindowResponseDto>(client.PostAsJsonAsync("/Api/MonitoringWindows",
            new MonitoringWindowRequestDto { Name = "Lobby", IsDefault = true, Dimensions = new Dimensions(2, 2) }));
        Assert.Equal(HttpStatusCode.OK, (await client.PutAsJsonAsync($"/Api/MonitoringWindows/{window.Id}",
            new MonitoringWindowRequestDto { Name = "Hall", IsDefault = false, Dimensions = new Dimensions(3, 3) })).StatusCode);

        // AssignCamera takes an array of assignments. Here it places one camera at position 1.
        Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync("/Api/MonitoringWindows/AssignCamera",
            new[] { new CameraMonitoringWindowRequestDto { MonitoringWindowId = window.Id, NmsCameraId = cameraId, Position = 1 } })).StatusCode);
        var assigned = await Ok<MonitoringWindowResponseDto>(client.GetAsync($"/Api/MonitoringWindows/{window.Id}"));
        // The tuple checks three things at once: that the rename and the 3x3 resize were stored
        // (through the DTO's "Name RxC" ToString form), and which camera sits at which position.
        Assert.Equal(("Hall 3x3", cameraId, 1), (assigned.ToString(), assigned.Cameras.Single().Camera.Id, assigned.Cameras.Single().Position));

        Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/Api/MonitoringWindows/{window.Id}/Camera/{cameraId}")).StatusCode);
        Assert.Empty((await Ok<MonitoringWindowResponseDto>(client.GetAsync($"/Api/MonitoringWindows/{window.Id}"))).Cameras);
        // Removing a camera that is no longer assigned is refused with 422.
        Assert.Equal(HttpStatusCode.UnprocessableEntity, (await client.DeleteAsync($"/Api/MonitoringWindows/{window.Id}/Camera/{cameraId}")).StatusCode);

        Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/Api/MonitoringWindows/{window.Id}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/Api/MonitoringWindows/{window.Id}")).StatusCode);
    }

    [Fact]
    public async Task Users_CreateListGetAndDelete_WithTheirRules()
    {
        using var client = await server.SignedInClient();
        // Removes the space that Unique puts in.
        var name = Unique("user").Replace(" ", "");
        var created = await Ok<UserResponseDto>(client.PostAsJsonAsync("/Api/Users", new UserRequestDto(name, "secret")));
        // The same name in upper case is a conflict, so usernames are compared without regard to
        // case.
        Assert.Equal(HttpStatusCode.Conflict, (await client.PostAsJsonAsync("/Api/Users", new UserRequestDto(name.ToUpperInvariant(), "secret"))).StatusCode);
        // "ab" is one character below the 3-character minimum. The validation message is in the
        // response body.
        var invalid = await client.PostAsJsonAsync("/Api/Users", new UserRequestDto("ab", "secret"));
        Assert.Equal(HttpStatusCode.UnprocessableEntity, invalid.StatusCode);
        Assert.Contains("at least 3 chars", await invalid.Content.ReadAsStringAsync());

        Assert.Contains(await Ok<List<UserResponseDto>>(client.GetAsync("/Api/Users")), u => u.Username == name);
        Assert.Equal(name, (await Ok<UserResponseDto>(client.GetAsync($"/Api/Users/{created.Id}"))).Username);
        using (var scope = server.Services.CreateScope())
        {
            // Stored salted and slow, not as the password's plain SHA-256; the user signs in with it.
            var stored = scope.ServiceProvider.GetRequiredService<SoltatixDb>().Users.Single(u => u.Id == created.Id).PasswordHash;
            // The stored hash must differ from the unsalted SHA-256 of the password.
            Assert.NotEqual(CryptoHelpers.CreateSha256Hash("secret"), stored);
        }
        // SignedInClient throws if sign-in fails, so getting a client proves the stored hash
        // verifies. The client is disposed at once.
        using (await server.SignedInClient(name, "secret")) { }
        Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/Api/Users/{created.Id}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/Api/Users/{created.Id}")).StatusCode);
    }

    [Fact]
    public async Task PermissionKeys_ListGiveAndRemove()
    {
        using var client = await server.SignedInClient();
        var (branchId, _) = await BranchAndDepartment(client);
        // The key catalogue includes wildcard keys, keys for each existing branch (the branch just
        // created included), and app-function keys with their labels.
        var keys = await Ok<List<PermissionKeyResponseDto>>(client.GetAsync("/Api/Users/Permissions"));
        Assert.Contains(keys, k => k.Key == "Branch.*.Read" && k.Label == "All Branch");
        Assert.Contains(keys, k => k.Key == $"Branch.{branchId}.Write");
        Assert.Contains(keys, k => k.Key == "AppFunctionality.1.Write" && k.Label == "Update");

        var user = await Ok<UserResponseDto>(client.PostAsJsonAsync("/Api/Users", new UserRequestDto(Unique("perm").Replace(" ", ""), "secret")));
        // GivePermission returns the permissions granted, one for each of the two keys sent.
        var given = await Ok<List<PermissionDto>>(client.PostAsJsonAsync("/Api/Users/GivePermission", new UserPermissionDto(user.Id, [$"Branch.{branchId}.Read", "Department.*.Read"])));
        Assert.Equal(2, given.Count);
        // A key that is not in the catalogue is refused with 404.
        var refused = await client.PostAsJsonAsync("/Api/Users/GivePermission", new UserPermissionDto(user.Id, ["not a key"]));
        Assert.Equal(HttpStatusCode.NotFound, refused.StatusCode);

        // HttpClient.DeleteAsync cannot send a body, so the DELETE with a JSON body is built as an
        // HttpRequestMessage.
        using var remove = new HttpRequestMessage(HttpMethod.Delete, "/Api/Users/RemovePermission") { Content = JsonContent.Create(new UserPermissionDto(user.Id, ["Department.*.Read"])) };
        Assert.Equal(HttpStatusCode.OK, (await client.SendAsync(remove)).StatusCode);
        // Only the branch key is left after the department wildcard is removed.
        Assert.Equal([$"Branch.{branchId}.Read"], (await Ok<UserResponseDto>(client.GetAsync($"/Api/Users/{user.Id}"))).Permissions.Select(p => p.Key));

        // Setting an empty list takes every permission away.
        await server.Services.GetRequiredService<IPermissionsRepository>().SetPermissionsOfUser(user.Id, []);
        // The change made through the repository is checked over HTTP.
        Assert.Empty((await Ok<UserResponseDto>(client.GetAsync($"/Api/Users/{user.Id}"))).Permissions);
    }

    [Fact]
    public async Task PermissionKeys_AreEnforced_OnEveryEndpoint()
    {
        // The reader holds a single key, read access to one branch. Everything else below must be
        // refused or filtered out.
        using var admin = await server.SignedInClient();
        var (branchId, departmentId) = await BranchAndDepartment(admin);
        var (otherBranchId, _) = await BranchAndDepartment(admin);
        var username = Unique("reader").Replace(" ", "");
        var user = await Ok<UserResponseDto>(admin.PostAsJsonAsync("/Api/Users", new UserRequestDto(username, "secret")));
        await Ok<List<PermissionDto>>(admin.PostAsJsonAsync("/Api/Users/GivePermission", new UserPermissionDto(user.Id, [$"Branch.{branchId}.Read"])));

        using var reader = await server.SignedInClient(username, "secret");
        // The branch list is filtered down to the one readable branch, not refused.
        Assert.Equal([branchId], (await Ok<List<BranchResponseDto>>(reader.GetAsync("/Api/Branches"))).Select(b => b.Id));
        Assert.Equal(HttpStatusCode.OK, (await reader.GetAsync($"/Api/Branches/{branchId}")).StatusCode);
        // Reading another branch by id is 403, not 404.
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.GetAsync($"/Api/Branches/{otherBranchId}")).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.PutAsJsonAsync($"/Api/Branches/{branchId}", new BranchRequestDto { Name = "x" })).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.DeleteAsync($"/Api/Branches/{branchId}")).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.PostAsJsonAsync("/Api/Branches", new BranchRequestDto { Name = "x" })).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.PostAsJsonAsync("/Api/Departments", new DepartmentRequestDto { Name = "x" })).StatusCode);
        // Reading a department is forbidden because the reader holds no department key.
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.GetAsync($"/Api/Departments/{departmentId}")).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.PostAsJsonAsync("/Api/Employees", new EmployeeRequestDto { FullName = "x" })).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.PostAsJsonAsync("/Api/NmsServers", NmsServerRequest(branchId, 5555))).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.PostAsJsonAsync("/Api/Users", new UserRequestDto("someone", "secret"))).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.PostAsJsonAsync("/Api/MonitoringWindows", new MonitoringWindowRequestDto { Name = "x", IsDefault = false, Dimensions = new Dimensions(1, 1) })).StatusCode);
        // The update check needs its own permission, which the reader lacks.
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.PostAsync("/Api/Updates/check", null)).StatusCode);
        // The user list answers 200 but is empty for a user without user permissions.
        Assert.Empty(await Ok<List<UserResponseDto>>(reader.GetAsync("/Api/Users")));
    }
}
