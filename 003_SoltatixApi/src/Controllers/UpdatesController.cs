/*
 * Provides endpoints that check for and install application updates. Access is granted per
 * application function through AppFunctionality permission keys, not per stored record. Each
 * endpoint returns 403 if a check fails, without calling AppUpdaterService. A null or false result
 * from the service is reported as 404.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Soltatix.Api.Db;
using Soltatix.Api.Services;
using Soltatix.ApiProtocol.Updates;
using Soltatix.Utils.Dtos;
using static Soltatix.Api.Extensions.ClaimsPrincipalExtensions;

namespace Soltatix.Api.Controllers;

[ApiController]
[Route("Api/[controller]")]
public class UpdatesController : ControllerBase
{
    private AppUpdaterService _updaterService;
    private PermissionsService _permissionsService;

    public UpdatesController(
        AppUpdaterService updaterService,
        PermissionsService permissionsService
    )
    {
        _updaterService = updaterService;
        _permissionsService = permissionsService;
    }

    [HttpPost("check")]
    public async Task<Results<Ok<CheckForUpdateResponse>, NotFound, ForbidHttpResult>> CheckForUpdates()
    {
        // The key combines the AppFunctionality type with the Update function's id and write
        // access.
        var isAllowed = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<AppFunctionality>(AppFunctionality.Update.Id, AccessType.Write));
        if (!isAllowed)
            return TypedResults.Forbid();

        var response = await _updaterService.CheckForUpdates();
        // A null response is returned as an empty 404.
        if (response is null)
            return TypedResults.NotFound();
        return TypedResults.Ok(response);
    }

    [HttpPost("download-and-install")]
    public async Task<
        Results<Ok, NotFound, ForbidHttpResult>
    > DownloadAndInstallUpdate()
    {
        var canUpdate = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<AppFunctionality>(AppFunctionality.Update.Id, AccessType.Write));
        if (!canUpdate)
            return TypedResults.Forbid();
        // Installing also requires Restart permission. Both checks must pass, and either one
        // failing returns 403 before any download starts.
        var canRestart = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<AppFunctionality>(AppFunctionality.Restart.Id, AccessType.Write));
        if (!canRestart)
            return TypedResults.Forbid();
        var installed = await _updaterService.DownloadAndInstallNewVersion();
        // A false result from the install step is returned as an empty 404.
        if (!installed)
            return TypedResults.NotFound();
        return TypedResults.Ok();
    }
}
