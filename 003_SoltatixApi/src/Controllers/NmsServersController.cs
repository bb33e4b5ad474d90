/*
 * Exposes HTTP endpoints for NMS server records. Each endpoint checks the caller's permission
 * through PermissionsService and then hands the work to NmsServerService. Service methods return a
 * (result, error) pair, or only an error for Delete, and each action turns the error's type into a
 * typed HTTP result. Single-server actions check access for that server's id before calling the
 * service. GetAll instead checks access per item after loading every server.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Soltatix.Api.ServiceErrors;
using Soltatix.Api.Services;
using Soltatix.ApiProtocol.NmsServer;
using Soltatix.Models.Entities;
using Soltatix.Utils.Dtos;
using static Soltatix.Api.Extensions.ClaimsPrincipalExtensions;

namespace Soltatix.Api.Controllers;

[ApiController]
[Route("Api/[controller]")]
public class NmsServersController : ControllerBase
{
    private NmsServerService _nmsServerService;
    private PermissionsService _permissionsService;

    public NmsServersController(
        NmsServerService nmsServerService,
        PermissionsService permissionsService
    )
    {
        _nmsServerService = nmsServerService;
        _permissionsService = permissionsService;
    }

    [HttpGet]
    public async Task<Results<Ok<List<NmsServerResponseDto>>, UnauthorizedHttpResult>> GetAll()
    {
        var servers = await _nmsServerService.GetAll();
        // SelectAllowed is given the loaded servers and an id selector, and keeps only those the
        // user may access. If none are allowed, the response is still 200 with an empty list.
        var allowed = await _permissionsService.SelectAllowed<NmsServer, NmsServerResponseDto>(User.GetUserId(), servers, s => s.Id);
        return TypedResults.Ok(allowed.ToList());
    }

    [HttpGet("{id:int}")]
    public async Task<
        Results<Ok<NmsServerResponseDto>, NotFound<string>, ForbidHttpResult>
    > GetById(int id)
    {
        // Permission is checked before the lookup, so a user without read access gets 403 even for
        // an id that does not exist, never 404.
        var isAllowed = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<NmsServer>(id, AccessType.Read));
        if (!isAllowed)
            return TypedResults.Forbid();
        var (server, error) = await _nmsServerService.GetById(id);
        if (error is not null)
            return TypedResults.NotFound(error.Error);
        return TypedResults.Ok(server);
    }

    [HttpPost]
    public async Task<
        Results<
            Ok<NmsServerResponseDto>,
            Conflict<string>,
            UnprocessableEntity<string>,
            ForbidHttpResult
        >
    > Create([FromBody] NmsServerRequestDto request)
    {
        // There is no id yet when creating, so the key covers the whole NmsServer type and
        // requires write access to all servers.
        var isAllowed = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.ForAll<NmsServer>(AccessType.Write));
        if (!isAllowed)
            return TypedResults.Forbid();
        var (server, error) = await _nmsServerService.Create(request);
        // Validation errors and internal errors both become 422, and each carries the service's
        // message.
        if (error is UnprocessableModelError unprocessableError)
            return TypedResults.UnprocessableEntity(unprocessableError.Error);
        if (error is InternalError internalError)
            return TypedResults.UnprocessableEntity(internalError.Error);
        return TypedResults.Ok(server);
    }

    [HttpPut("{id:int}")]
    public async Task<
        Results<Ok<NmsServerResponseDto>, NotFound<string>, UnprocessableEntity<string>, ForbidHttpResult>
    > Update(int id, [FromBody] NmsServerRequestDto request)
    {
        var isAllowed = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<NmsServer>(id, AccessType.Write));
        if (!isAllowed)
            return TypedResults.Forbid();
        var (server, error) = await _nmsServerService.Update(id, request);
        // Validation errors are tested first so they become 422 before the catch-all 404 branch
        // below.
        if (error is UnprocessableModelError unprocessableError)
            return TypedResults.UnprocessableEntity(unprocessableError.Error);
        // Any other service error is reported as 404, whatever its kind.
        if (error is not null)
            return TypedResults.NotFound(error.Error);
        return TypedResults.Ok(server);
    }

    [HttpDelete("{id:int}")]
    public async Task<Results<Ok, NotFound<string>, ForbidHttpResult>> Delete(int id)
    {
        var isAllowed = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<NmsServer>(id, AccessType.Write));
        if (!isAllowed)
            return TypedResults.Forbid();
        // Delete returns only an error; null means the server was removed.
        var error = await _nmsServerService.Delete(id);
        if (error is not null)
            return TypedResults.NotFound(error.Error);
        return TypedResults.Ok();
    }

    [HttpPost("{id:int}/sync")]
    public async Task<
        Results<Ok<NmsServerResponseDto>, NotFound<string>, ForbidHttpResult>
    > SyncServer(int id)
    {
        // Syncing needs write access to that server, not just read access. On success the client
        // gets the server DTO that the service returns.
        var isAllowed = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<NmsServer>(id, AccessType.Write));
        if (!isAllowed)
            return TypedResults.Forbid();
        var (server, error) = await _nmsServerService.SyncServer(id);
        if (error is not null)
            return TypedResults.NotFound(error.Error);
        return TypedResults.Ok(server);
    }
}
