/*
 * Exposes create, read, update and delete HTTP endpoints for departments under Api/Departments.
 * Each action checks the caller's permissions through PermissionsService before delegating to
 * DepartmentsService. Service calls return a result together with an error object, and each action
 * maps that error's runtime type to an HTTP result, returning Ok when none matches. Create and
 * Update reject a null, empty or whitespace Name with 422 before the service is called.
 */
using Soltatix.ApiProtocol.Department;
using Soltatix.Api.Extensions;
using Soltatix.Api.ServiceErrors;
using Soltatix.Api.Services;
using Soltatix.Models.Entities;
using Soltatix.Utils.Dtos;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;

namespace Soltatix.Api.Controllers;

[ApiController]
[Route("Api/[controller]")]
public class DepartmentsController : ControllerBase
{
    private readonly DepartmentsService _departmentsService;
    private readonly PermissionsService _permissionsService;

    public DepartmentsController(DepartmentsService departmentsService, PermissionsService permissionsService)
    {
        this._departmentsService = departmentsService;
        this._permissionsService = permissionsService;
    }

    [HttpGet]
    public async Task<Ok<List<DepartmentResponseDto>>> GetAll()
    {
        var departments = await _departmentsService.GetAll();
        // Filters instead of rejecting: all departments are loaded, then each one's Id is used as
        // the permission key, so a user with no access still gets 200 with an empty list.
        var allowed = await _permissionsService.SelectAllowed<Department, DepartmentResponseDto>(
            User.GetUserId(), departments, d => d.Id);
        return TypedResults.Ok(allowed.ToList());
    }

    [HttpGet("{id:int}")]
    public async Task<Results<Ok<DepartmentResponseDto>, NotFound<string>, ForbidHttpResult>> GetById(int id)
    {
        // Read access is checked before the lookup, so a caller without it gets 403 even for an id
        // that does not exist.
        var allowed = await _permissionsService.IsUserAllowed(User.GetUserId(),
            PermissionKey.For<Department>(id, AccessType.Read));
        if (!allowed)
            return TypedResults.Forbid();
        var (department, error) = await _departmentsService.GetById(id);
        // Any non-null error becomes 404, whatever its type.
        if (error is not null)
            return TypedResults.NotFound(error.Error);
        return TypedResults.Ok(department!);
    }

    [HttpPost]
    public async Task<Results<Ok<DepartmentResponseDto>, Conflict<string>, UnprocessableEntity<string>, ForbidHttpResult>> Create(
        [FromBody] DepartmentRequestDto request)
    {
        // No id exists yet, so creation requires write access on the Department type as a whole.
        var allowed = await _permissionsService.IsUserAllowed(User.GetUserId(),
            PermissionKey.ForAll<Department>(AccessType.Write));
        if (!allowed)
            return TypedResults.Forbid();
        if (string.IsNullOrWhiteSpace(request.Name))
            return TypedResults.UnprocessableEntity("Name is required");
        var (department, error) = await _departmentsService.Create(request);
        // Only these two error types are mapped; a null error falls to default and returns the
        // created department.
        switch (error)
        {
            case DuplicateResourceError duplicateResourceError:
                return TypedResults.Conflict(duplicateResourceError.Error);
            case InternalError internalError:
                // InternalError is reported as 422, not 500.
                return TypedResults.UnprocessableEntity(internalError.Error);
            default:
                return TypedResults.Ok(department!);
        }
    }

    [HttpPut("{id:int}")]
    public async Task<Results<Ok<DepartmentResponseDto>, NotFound<string>, Conflict<string>, UnprocessableEntity<string>, ForbidHttpResult>> Update(int id,
        [FromBody] DepartmentRequestDto request)
    {
        // Unlike Create, write access is checked against this specific department id.
        var allowed = await _permissionsService.IsUserAllowed(User.GetUserId(),
            PermissionKey.For<Department>(id, AccessType.Write));
        if (!allowed)
            return TypedResults.Forbid();
        if (string.IsNullOrWhiteSpace(request.Name))
            return TypedResults.UnprocessableEntity("Name is required");
        var (department, error) = await _departmentsService.Update(id, request);
        // Checked in order: missing id gives 404, a name clash gives 409, and an internal failure
        // gives 422.
        switch (error)
        {
            case ResourceNotFoundError resourceNotFoundError:
                return TypedResults.NotFound(resourceNotFoundError.Error);
            case DuplicateResourceError duplicateResourceError:
                return TypedResults.Conflict(duplicateResourceError.Error);
            case InternalError internalError:
                return TypedResults.UnprocessableEntity(internalError.Error);
            default:
                return TypedResults.Ok(department!);
        }
    }

    [HttpDelete("{id:int}")]
    public async Task<Results<Ok, NotFound<string>, UnprocessableEntity<string>, ForbidHttpResult>> Delete(int id)
    {
        var allowed = await _permissionsService.IsUserAllowed(User.GetUserId(),
            PermissionKey.For<Department>(id, AccessType.Write));
        if (!allowed)
            return TypedResults.Forbid();
        // Delete yields only an error, and a null error means success with an empty 200.
        var error = await _departmentsService.Delete(id);
        switch (error)
        {
            case ResourceNotFoundError resourceNotFoundError:
                return TypedResults.NotFound(resourceNotFoundError.Error);
            case InternalError internalError:
                return TypedResults.UnprocessableEntity(internalError.Error);
            default:
                return TypedResults.Ok();
        }
    }
}
