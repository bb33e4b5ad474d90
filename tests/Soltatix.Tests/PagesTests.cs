/*
 * Runs the Branches, Employees, NMS servers and User Management pages in the signed-in main window
 * against the shared server, filling in and submitting form dialogs as a user does. The rows a
 * test relies on are made first through a signed-in HTTP client. Names are made unique so they
 * cannot collide with rows that other tests made. A command that opens a form is started without
 * awaiting it. The test then finds the form with NextForm, fills it, submits or closes it, and
 * only then awaits the command with Finished. The NMS test also runs an NmsStandInServer and
 * writes licence files, which it deletes at the end.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.VisualTree;
using Microsoft.Extensions.DependencyInjection;
using NmsServer;
using Soltatix.ApiProtocol.Branch;
using Soltatix.ApiProtocol.Department;
using Soltatix.ApiProtocol.Employee;
using Soltatix.ApiProtocol.NmsServer;
using Soltatix.ApiProtocol.UserDtos;
using Soltatix.App.Services;
using Soltatix.App.ViewModels;
using Soltatix.App.ViewModels.Forms;
using Soltatix.App.ViewModels.Pages;
using Soltatix.App.Views;
using Soltatix.Licensing.Common.Models;
using Soltatix.Utils;
using Xunit;

namespace Soltatix.Tests;

/// <summary>
/// The four pages of the main window, run against the real server behind the licence check.
/// </summary>
[Collection("server")]
public class PagesTests(ServerFixture server) : ClientTestBase(server)
{
    /// <summary>
    /// The name plus a 32-digit hex GUID, cut to 16 characters. "Branch" keeps 10 GUID digits,
    /// "Employee" keeps 8 and "user" keeps 12.
    /// </summary>
    private static string Unique(string name) => $"{name}{Guid.NewGuid():N}"[..16];

    /// <summary>
    /// The form window's view model wraps the page's form view model, which is cast to the type the
    /// test expects.
    /// </summary>
    private static T FormViewModel<T>(FormWindow form) => (T)((FormWindowViewModel)form.DataContext!).FormViewModel;

    /// <summary>
    /// Made over HTTP, not through the UI, so the page tests start with rows whose ids and names
    /// are known.
    /// </summary>
    private async Task<(BranchResponseDto Branch, DepartmentResponseDto Department)> BranchAndDepartment()
    {
        using var client = await Server.SignedInClient();
        var branch = await (await client.PostAsJsonAsync("/Api/Branches", new BranchRequestDto { Name = Unique("Branch") })).Content.ReadFromJsonAsync<BranchResponseDto>();
        var department = await (await client.PostAsJsonAsync("/Api/Departments", new DepartmentRequestDto { Name = Unique("Dept") })).Content.ReadFromJsonAsync<DepartmentResponseDto>();
        return (branch!, department!);
    }

    [AvaloniaFact]
    public async Task BranchesPage_ListsAndAddsBranchesAndDepartments()
    {
        var (existing, _) = await BranchAndDepartment();
        var window = await OpenMainWindow();
        var page = await OpenPage<BranchesPageViewModel>(window, "BranchesPage");
        // The page loads its lists asynchronously, so the test waits for the branch made above to
        // appear.
        await TestEnvironment.WaitUntil(() => page.Branches.Any(b => b.Id == existing.Id));

        var branchName = Unique("Branch");
        // Not awaited, because the command stays pending while its form is open.
        var adding = page.OpenNewBranchFormCommand.ExecuteAsync(null);
        var form = await NextForm(window);
        // Type writes into the form's first TextBox, which holds the name.
        Type(form, branchName);
        Click(form, "Submit");
        await Finished(adding);
        Assert.Contains(page.Branches, b => b.Name == branchName);

        var departmentName = Unique("Dept");
        adding = page.OpenNewDepartmentFormCommand.ExecuteAsync(null);
        form = await NextForm(window);
        Type(form, departmentName);
        Click(form, "Submit");
        await Finished(adding);
        Assert.Contains(page.Departments, d => d.Name == departmentName);
        // The department form also reports its success, which the branch form is not checked for.
        Assert.Contains($"Created new department \"{departmentName}\" successfully", Messages(window));
        window.Close();
    }

    [AvaloniaFact]
    public async Task BranchesPage_CancelledFormAndBlankDepartmentAddNothing()
    {
        var window = await OpenMainWindow();
        var page = await OpenPage<BranchesPageViewModel>(window, "BranchesPage");
        // Waits for the message ending in "departments." before the counts below are taken.
        await TestEnvironment.WaitUntil(() => Messages(window).Any(m => m.EndsWith("departments.")));
        var branchCount = page.Branches.Count;

        var adding = page.OpenNewBranchFormCommand.ExecuteAsync(null);
        var form = await NextForm(window);
        Type(form, Unique("Branch"));
        // Closing the window, rather than pressing a button, cancels the form. The page reports it
        // and adds nothing.
        form.Close();
        await Finished(adding);
        Assert.Equal(branchCount, page.Branches.Count);
        Assert.Contains("Operation cancelled", Messages(window));

        var departmentCount = page.Departments.Count;
        adding = page.OpenNewDepartmentFormCommand.ExecuteAsync(null);
        form = await NextForm(window);
        // Submitting the department form empty reaches the server, which answers 422. The page
        // shows that status and adds nothing.
        Click(form, "Submit");
        await Finished(adding);
        Assert.Contains("Failed to create department: Unprocessable Entity", Messages(window));
        Assert.Equal(departmentCount, page.Departments.Count);
        window.Close();
    }

    private static string Photo(string name)
    {
        // A 4x4 bitmap saved under the test home, so the form's StorageProvider can open it as a
        // file.
        var path = Path.Join(TestEnvironment.Home, name);
        using var bitmap = new WriteableBitmap(new PixelSize(4, 4), new Vector(96, 96), PixelFormat.Bgra8888, AlphaFormat.Premul);
        bitmap.Save(path);
        return path;
    }

    [AvaloniaFact]
    public async Task EmployeesPage_AddsWithPhotos_EditsShowsAndDeletesPhotos()
    {
        var (branch, department) = await BranchAndDepartment();
        var window = await OpenMainWindow();
        var page = await OpenPage<EmployeesPageViewModel>(window, "EmployeesPage");
        await TestEnvironment.WaitUntil(() => Messages(window).Any(m => m.EndsWith("employees.")));
        var view = Find<Soltatix.App.Views.Pages.EmployeesPageView>(window);

        var name = Unique("Employee");
        // This command takes the page's view as its parameter.
        var adding = page.OpenNewEmployeeFormCommand.ExecuteAsync(view);
        var form = await NextForm(window);
        Type(form, name);
        // The first ComboBox holds departments and the second holds branches. Items are picked
        // from their ItemsSource lists by id.
        var comboBoxes = form.GetVisualDescendants().OfType<ComboBox>().ToList();
        comboBoxes[0].SelectedItem = ((List<DepartmentResponseDto>)comboBoxes[0].ItemsSource!).Single(d => d.Id == department.Id);
        comboBoxes[1].SelectedItem = ((List<BranchResponseDto>)comboBoxes[1].ItemsSource!).Single(b => b.Id == branch.Id);
        // Photos go straight into the form model through the form's StorageProvider, not through a
        // file picker. The test then waits until the list shows both.
        var photos = FormViewModel<EmployeeFormViewModel>(form).FormModel.SelectedPhotos;
        photos.Add((await form.StorageProvider.TryGetFileFromPathAsync(new Uri(Photo("a.png"))))!);
        photos.Add((await form.StorageProvider.TryGetFileFromPathAsync(new Uri(Photo("b.png"))))!);
        await TestEnvironment.WaitUntil(() => form.GetVisualDescendants().OfType<ListBoxItem>().Count() == 2);
        Click(form, "Submit");
        await Finished(adding);

        var row = page.Employees.Single(e => e.FullName == name);
        Assert.Equal((branch.Name, department.Name), (row.BranchName, row.DepartmentName));
        // After adding, SelectedEmployee is the new employee, holding both photos.
        Assert.Equal(2, page.SelectedEmployee!.Photos.Count);

        // Editing takes the employee id. Typing replaces the name that the form filled in.
        var editing = page.OpenEditEmployeeFormCommand.ExecuteAsync(row.Id);
        form = await NextForm(window);
        Type(form, name + "x");
        Click(form, "Submit");
        await Finished(editing);
        Assert.Contains(page.Employees, e => e.FullName == name + "x");

        // A refused update is reported, and the photo chosen with it is not uploaded.
        editing = page.OpenEditEmployeeFormCommand.ExecuteAsync(row.Id);
        form = await NextForm(window);
        // A blank name gets the update refused. Photo c.png, added with it, must not be uploaded,
        // which the count of two images below shows.
        Type(form, " ");
        FormViewModel<EmployeeFormViewModel>(form).FormModel.SelectedPhotos.Add((await form.StorageProvider.TryGetFileFromPathAsync(new Uri(Photo("c.png"))))!);
        Click(form, "Submit");
        await Finished(editing);
        Assert.Contains(Messages(window), m => m.StartsWith("Failed to update employee"));

        await page.LoadEmployeePhotosCommand.ExecuteAsync(row.Id);
        await TestEnvironment.WaitUntil(() => view.GetVisualDescendants().OfType<Image>().Count(i => i.Source is not null) == 2);
        // Deleting the first photo must leave exactly one.
        await page.DeleteEmployeePhotoCommand.ExecuteAsync(page.SelectedEmployee.Photos[0].Id);
        Assert.Single(page.SelectedEmployee!.Photos);
        window.Close();
    }

    private static async Task PlaceLicence(int maxServerCount)
    {
        // A licence whose signature cannot verify, beside a key file that holds no key.
        await File.WriteAllTextAsync(SoltatixDirectories.PublicKeyPath, "no key");
        await File.WriteAllTextAsync(SoltatixDirectories.LicenseFilePath, JsonSerializer.Serialize(new License(new LicenseDetails
        {
            Version = LicenseVersion.V1, ShortCode = "TEST", CustomerInfo = new CustomerInfo("Customer", "customer@localhost"),
            MaxServerCount = maxServerCount, AttendanceEnabled = false, ExpiresAt = DateTime.UtcNow.AddDays(30), CreatedAt = DateTime.UtcNow
        }, "bm90IGEgc2lnbmF0dXJl")));
        await Services.GetRequiredService<LicenseAccessor>().LoadLicenseAsync(true);
    }

    [AvaloniaFact]
    public async Task NmsServersPage_GroupsCamerasByServer_AddsWithinTheLicenceLimit_AndEdits()
    {
        // streams.json beside the test binaries gives the NMS server its streams.
        using var nms = new NmsStandInServer(NmsData.Load(Path.Join(AppContext.BaseDirectory, "streams.json")));
        nms.Start();
        var (branch, _) = await BranchAndDepartment();
        using (var client = await Server.SignedInClient())
        {
            var created = await (await client.PostAsJsonAsync("/Api/NmsServers", new NmsServerRequestDto { Ip = "127.0.0.1", Port = nms.Port, RtspPort = 554, Username = "root", Password = "secret", BranchId = branch.Id })).Content.ReadFromJsonAsync<NmsServerResponseDto>();
            // The server is registered with this NMS server's port and synced, so its cameras
            // exist before the page opens.
            await client.PostAsync($"/Api/NmsServers/{created!.Id}/sync", null);
        }

        // The finally removes both licence files, so later tests again find no key or licence.
        try
        {
            var window = await OpenMainWindow();
            var page = await OpenPage<NmsServersPageViewModel>(window, "NmsServersPage");
            await TestEnvironment.WaitUntil(() => page.Initialized);
            var server = page.NmsServers.Single(s => s.Port == nms.Port);
            var grid = Find<DataGrid>(window, g => g.Name == "CamerasGrid");
            await TestEnvironment.WaitUntil(() => grid.ItemsSource is DataGridCollectionView);
            // The cameras grid groups its rows by server id. The group of the registered server
            // holds the synced cameras, and their names follow streams.json.
            var group = ((DataGridCollectionView)grid.ItemsSource!).Groups!.OfType<DataGridCollectionViewGroup>().Single(g => Equals(g.Key, server.Id));
            Assert.Equal(["Entrance", "cam2/main/3-3 (cam2/main)"], group.Items.OfType<Soltatix.App.Models.NmsCameraTableDto>().Select(c => c.Name));

            // The limit equals the current count, so one more server is over it.
            await PlaceLicence(page.NmsServers.Count);
            // The limit is read, but the licence check still refuses: with no key it cannot verify.
            bool licenceOk;
            // With a key file holding no key, IsEverythingOk may throw, so a throw counts as not
            // ok.
            try { (licenceOk, _) = Services.GetRequiredService<LicenseAccessor>().IsEverythingOk(); }
            catch (Exception) { licenceOk = false; }
            Assert.False(licenceOk);
            await page.OpenNewServerFormCommand.ExecuteAsync(null);
            Assert.Contains("Maximum number of servers reached", Messages(window));
            // The limit is checked before any form opens, so the window owns none.
            Assert.Empty(window.OwnedWindows);

            // With room for one more server the form opens, and submitting it empty is refused as
            // invalid.
            await PlaceLicence(page.NmsServers.Count + 1);
            var adding = page.OpenNewServerFormCommand.ExecuteAsync(null);
            var form = await NextForm(window);
            Click(form, "Submit");
            await Finished(adding);
            Assert.Contains("Invalid form data", Messages(window));

            var count = page.NmsServers.Count;
            adding = page.OpenNewServerFormCommand.ExecuteAsync(null);
            form = await NextForm(window);
            var model = FormViewModel<NmsServerFormViewModel>(form).FormModel;
            (model.Ip, model.Username, model.Password, model.BranchId) = ("127.0.0.1", "root", "secret", branch.Id);
            Type(form, "6000", 3);
            Click(form, "Submit");
            await Finished(adding);
            // The list refreshes asynchronously, so the test waits for it to grow by one.
            await TestEnvironment.WaitUntil(() => page.NmsServers.Count == count + 1);
            Assert.Contains(page.NmsServers, s => s.Port == 6000);

            // The server's group header shows its details and opens its edit form.
            DataGridRowGroupHeader? header = null;
            // The header of the registered server is the one whose TextBox shows its port.
            await TestEnvironment.WaitUntil(() => (header = window.GetVisualDescendants().OfType<DataGridRowGroupHeader>()
                .SingleOrDefault(h => h.GetVisualDescendants().OfType<TextBox>().Any(t => t.Text == nms.Port.ToString()))) != null);
            Assert.Contains("127.0.0.1", header!.GetVisualDescendants().OfType<TextBox>().Select(t => t.Text));
            Click(window, Find<Button>(header!, b => Equals(b.Content, "Edit")));
            form = await NextForm(window);
            Type(form, "6001", 3);
            Click(form, "Submit");
            // Submitting here is not tied to an awaited command, so the test waits for the list to
            // show the new port.
            await TestEnvironment.WaitUntil(() => page.NmsServers.Any(s => s.Id == server.Id && s.Port == 6001));
            // GetServer must return the updated entry as well.
            Assert.Equal(6001, page.GetServer(server.Id).Port);
            Assert.Contains("Server updated successfully", Messages(window));
            window.Close();
        }
        finally
        {
            File.Delete(SoltatixDirectories.LicenseFilePath);
            File.Delete(SoltatixDirectories.PublicKeyPath);
        }
    }

    [AvaloniaFact]
    public async Task UserManagementPage_GivesAndRemovesPermissions_AndAddsUsers()
    {
        var username = Unique("user");
        // A user made over HTTP starts without any permission, which the first assert relies on.
        using (var client = await Server.SignedInClient())
            await client.PostAsJsonAsync("/Api/Users", new UserRequestDto(username, "secret"));
        var window = await OpenMainWindow();
        var page = await OpenPage<UserManagementPageViewModel>(window, "UserManagementPage");
        await TestEnvironment.WaitUntil(() => page.Users.Any(u => u.Username == username));

        await page.SelectUserCommand.ExecuteAsync(page.Users.Single(u => u.Username == username));
        // The All Branch row of the Branch group. Saving with CanRead set gives the user
        // Branch.*.Read, and clearing it then saving removes every permission.
        var allBranches = page.PermissionGroups.Single(g => g.Label == "Branch").Permissions.Single(p => p.Name == "All Branch");
        Assert.False(allBranches.CanRead);
        allBranches.CanRead = true;
        await page.SaveCommand.ExecuteAsync(null);
        Assert.Equal(["Branch.*.Read"], page.Users.Single(u => u.Username == username).Permissions.Select(p => p.Key));

        page.PermissionGroups.Single(g => g.Label == "Branch").Permissions.Single(p => p.Name == "All Branch").CanRead = false;
        await page.SaveCommand.ExecuteAsync(null);
        Assert.Empty(page.Users.Single(u => u.Username == username).Permissions);

        var adding = page.NewUserCommand.ExecuteAsync(null);
        var form = await NextForm(window);
        // A two-letter name is refused with a message. The password goes into the form's second
        // TextBox.
        Type(form, "ab");
        Type(form, "secret", 1);
        Click(form, "Submit");
        await Finished(adding);
        Assert.Contains("Username should be at least 3 chars long and without spaces", Messages(window));

        var newName = Unique("user");
        adding = page.NewUserCommand.ExecuteAsync(null);
        form = await NextForm(window);
        Type(form, newName);
        Type(form, "secret", 1);
        Click(form, "Submit");
        await Finished(adding);
        // A valid name and password add the user to the page's list.
        Assert.Contains(page.Users, u => u.Username == newName);
        window.Close();
    }
}
