/*
 * Exposes create, read, update and delete for monitoring windows, plus camera assignment, under
 * the Api/MonitoringWindows route, and delegates all work to MonitoringWindowsService. Each action
 * reads the caller's user id from the request principal and passes it to the service. The service
 * returns either a result with an error slot or just an error, and the action maps a non-null
 * error to NotFound or UnprocessableEntity carrying the error text. Create and AssignCamera first
 * ask PermissionsService whether the user has write access to monitoring windows, and return
 * Forbid without calling the service if it does not.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Soltatix.Api.ServiceErrors;
using Soltatix.Api.Services;
using Soltatix.Api.Extensions;
using Soltatix.ApiProtocol.MonitoringWindow;
using Soltatix.Utils.Dtos;

namespace Soltatix.Api.Controllers;

/// <summary>
/// ApiController turns model-binding or validation failures on the request DTOs into automatic 400
/// responses before any action body runs.
/// </summary>
[ApiController]
[Route("Api/[controller]")]
public class MonitoringWindowsController : ControllerBase
{
    private readonly MonitoringWindowsService _monitoringWindowsService;
    private readonly PermissionsService _permissionsService;
    
    public MonitoringWindowsController(
        MonitoringWindowsService monitoringWindowsService,
        PermissionsService permissionsService)
    {
        _monitoringWindowsService = monitoringWindowsService;
        _permissionsService = permissionsService;
    }

    [HttpGet]
    public async Task<Results<Ok<List<MonitoringWindowResponseDto>>, UnauthorizedHttpResult>> GetAll()
    {
        var userId = User.GetUserId();

        var result = await _monitoringWindowsService.GetAll(userId);

        return TypedResults.Ok(result);
    }
    
    /// <summary>
    /// The int constraint means a non-numeric id never reaches this action, so routing answers it
    /// instead.
    /// </summary>
    [HttpGet("{id:int}")]
    public async Task<Results<Ok<MonitoringWindowResponseDto>, NotFound<string>>> GetById(int id)
    {
        var userId = User.GetUserId();
        // Any non-null error is reported as 404 with its message, whatever kind of error it is.
        var (result, error) = await _monitoringWindowsService.GetById(id, userId);

        if (error != null)
        {
            return TypedResults.NotFound(error.Error);
        }

        return TypedResults.Ok(result);
    }
    
    [HttpPost]
    public async Task<Results<Ok<MonitoringWindowResponseDto>, UnprocessableEntity<string>, ForbidHttpResult>> Create([FromBody] MonitoringWindowRequestDto request)
    {
        var userId = User.GetUserId();
        // The permission is checked against all MonitoringWindow entities for write access, not
        // against one window.
        var isAllowed = await _permissionsService.IsUserAllowed(userId, PermissionKey.ForAll<Soltatix.Models.Entities.MonitoringWindow>(AccessType.Write));
        
        if (!isAllowed)
        {
            return TypedResults.Forbid();
        }
        
        var (result, error) = await _monitoringWindowsService.Create(request, userId);

        // Only an InternalError becomes 422 with its message; in every other case the result is
        // returned with 200.
        if (error is InternalError internalError)
        {
            return TypedResults.UnprocessableEntity(internalError.Error);
        }

        return TypedResults.Ok(result);
    }
    
    [HttpPut("{id:int}")]
    public async Task<Results<Ok, NotFound<string>, UnprocessableEntity<string>>> Update(int id, [FromBody] MonitoringWindowRequestDto request)
    {
        var userId = User.GetUserId();
        // Update returns no payload, only an error or null, so success is a bare 200.
        var error = await _monitoringWindowsService.Update(id, request, userId);
        
        if (error != null)
        {
            return TypedResults.NotFound(error.Error);
        }
        
        return TypedResults.Ok();
    }
    
    [HttpDelete("{id:int}")]
    public async Task<Results<Ok, NotFound<string>, ForbidHttpResult>> Delete(int id)
    {
        var userId = User.GetUserId();
        var error = await _monitoringWindowsService.Delete(id, userId);

        if (error != null)
        {
            return TypedResults.NotFound(error.Error);
        }
        
        return TypedResults.Ok();
    }
    
    [HttpPost("AssignCamera")]
    public async Task<Results<Ok, UnprocessableEntity<string>, ForbidHttpResult>> AssignCamera([FromBody] List<CameraMonitoringWindowRequestDto> request)
    {
        var userId = User.GetUserId();
        var isAllowed = await _permissionsService.IsUserAllowed(userId, PermissionKey.ForAll<Soltatix.Models.Entities.MonitoringWindow>(AccessType.Write));
        
        if (!isAllowed)
        {
            return TypedResults.Forbid();
        }
        
        var error = await _monitoringWindowsService.AssignCameraToMonitoringWindow(request, userId);

        if (error != null)
        {
            return TypedResults.UnprocessableEntity(error.Error);
        }

        return TypedResults.Ok();
    }
    
    /// <summary>
    /// Both the window and the camera are taken from the path, so the request has no body.
    /// </summary>
    [HttpDelete("{windowId:int}/Camera/{cameraId:int}")]
    public async Task<Results<Ok, UnprocessableEntity<string>, ForbidHttpResult>> UnassignCamera(int windowId, int cameraId)
    {
        var userId = User.GetUserId();
        var error = await _monitoringWindowsService.UnassignCameraFromMonitoringWindow(windowId, cameraId, userId);

        if (error != null)
        {
            return TypedResults.UnprocessableEntity(error.Error);
        }
        
        return TypedResults.Ok();
    }
}
