/*
 * Serves employee records over HTTP. Each action checks the caller's rights with
 * PermissionsService, then hands the work to EmployeesService and turns any service error into an
 * HTTP status. Single-record and write actions ask IsUserAllowed before calling the service and
 * return 403 when the caller is denied. The two list actions work the other way round: they fetch
 * first and then filter the results down to the employees the caller may see. Where a service call
 * returns an error, its Error text becomes the body of a 404 or 422 response.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Soltatix.Api.Dtos;
using Soltatix.Api.Extensions;
using Soltatix.Api.ServiceErrors;
using Soltatix.Api.Services;
using Soltatix.ApiProtocol.Employee;
using Soltatix.Models.Entities;
using Soltatix.Utils.Dtos;

namespace Soltatix.Api.Controllers;

[ApiController]
[Route("Api/[controller]")]
public class EmployeesController : ControllerBase
{
    private readonly EmployeesService _employeesService;
    private readonly PermissionsService _permissionsService;

    public EmployeesController(EmployeesService employeesService, PermissionsService permissionsService)
    {
        _employeesService = employeesService;
        _permissionsService = permissionsService;
    }

    [HttpGet]
    public async Task<Ok<List<EmployeeResponseDto>>> GetAll()
    {
        var employees = await _employeesService.Search(new EmployeeSearchParams());
        // The list is filtered after the search, so an empty result can mean either no matches or
        // no matches the caller may read. The e => e.Id selector gives SelectAllowed each item's
        // id.
        var allowed = await _permissionsService.SelectAllowed<Employee, EmployeeResponseDto>(User.GetUserId(), employees, e => e.Id);
        return TypedResults.Ok(allowed.ToList());
    }

    [HttpGet("{id:int}")]
    public async Task<Results<Ok<EmployeeResponseDto>, NotFound<string>, ForbidHttpResult>> GetById(int id)
    {
        // Access is checked before the record is loaded, so a caller without read rights gets 403
        // even for an id that does not exist.
        var canView = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<Employee>(id, AccessType.Read));
        if (!canView)
            return TypedResults.Forbid();

        // The ! below relies on the service returning an employee whenever error is null.
        var (employee, error) = await _employeesService.GetById(id);
        if (error is not null)
            return TypedResults.NotFound(error.Error);
        return TypedResults.Ok(employee!);
    }

    [HttpGet("search")]
    public async Task<Results<Ok<List<EmployeeResponseDto>>, UnauthorizedHttpResult>> Search(
        [FromQuery] string? fullName,
        [FromQuery] int? branchId,
        [FromQuery] int? departmentId)
    {
        // All three filters are optional, and a filter that is not given stays null in the search
        // params.
        var options = new EmployeeSearchParams
        {
            FullName = fullName,
            BranchId = branchId,
            DepartmentId = departmentId
        };
        var employees = await _employeesService.Search(options);
        var allowed = await _permissionsService.SelectAllowed<Employee, EmployeeResponseDto>(User.GetUserId(), employees, e => e.Id);
        return TypedResults.Ok(allowed.ToList());
    }

    [HttpPost]
    public async Task<Results<Ok<EmployeeResponseDto>, UnprocessableEntity<string>, ForbidHttpResult>> Create(
        [FromBody] EmployeeRequestDto request)
    {
        // A new employee has no id yet, so this checks a type-wide write key rather than a
        // per-record one.
        var canCreate = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.ForAll<Employee>(AccessType.Write));
        if (!canCreate)
            return TypedResults.Forbid();

        // A blank or whitespace-only name, such as "   ", is rejected with 422 before the service
        // is called.
        if (string.IsNullOrWhiteSpace(request.FullName))
            return TypedResults.UnprocessableEntity("Full name is required");

        var (employee, error) = await _employeesService.Create(request);
        if (error is InternalError createError)
            return TypedResults.UnprocessableEntity(createError.Error);
        return TypedResults.Ok(employee!);
    }

    [HttpPost("{employeeId:int}/photos")]
    public async Task<Results<Ok, UnprocessableEntity<string>, ForbidHttpResult>> UploadPhoto(
        int employeeId,
        [FromForm] EmployeePhotosRequestDto request)
    {
        // Photo changes need write access on the owning employee, not a separate photo permission.
        var canUpdate = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<Employee>(employeeId, AccessType.Write));
        if (!canUpdate)
            return TypedResults.Forbid();

        var error = await _employeesService.UploadPhotos(employeeId, request);
        if (error is not null)
            return TypedResults.UnprocessableEntity(error.Error);
        return TypedResults.Ok();
    }

    [HttpDelete("{employeeId:int}/photos/{photoId:int}")]
    public async Task<Results<Ok, UnprocessableEntity<string>, ForbidHttpResult>> DeletePhoto(int employeeId, int photoId)
    {
        var canUpdate = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<Employee>(employeeId, AccessType.Write));
        if (!canUpdate)
            return TypedResults.Forbid();

        // Any error from removing a photo is reported as 422, while deleting an employee reports
        // its errors as 404.
        var error = await _employeesService.DeletePhoto(employeeId, photoId);
        if (error is not null)
            return TypedResults.UnprocessableEntity(error.Error);
        return TypedResults.Ok();
    }

    [HttpPut("{id:int}")]
    public async Task<Results<Ok<EmployeeResponseDto>, NotFound<string>, UnprocessableEntity<string>, ForbidHttpResult>> Update(
        int id,
        [FromBody] EmployeeRequestDto request)
    {
        var canUpdate = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<Employee>(id, AccessType.Write));
        if (!canUpdate)
            return TypedResults.Forbid();

        if (string.IsNullOrWhiteSpace(request.FullName))
            return TypedResults.UnprocessableEntity("Full name is required");

        var (employee, error) = await _employeesService.Update(id, request);
        // ResourceNotFoundError is tested first and becomes 404, and an InternalError becomes 422.
        if (error is ResourceNotFoundError)
            return TypedResults.NotFound(error.Error);
        if (error is InternalError updateError)
            return TypedResults.UnprocessableEntity(updateError.Error);
        return TypedResults.Ok(employee!);
    }

    [HttpDelete("{id:int}")]
    public async Task<Results<Ok, NotFound<string>, ForbidHttpResult>> Delete(int id)
    {
        // Deleting checks the same Write access type that updates use.
        var canDelete = await _permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<Employee>(id, AccessType.Write));
        if (!canDelete)
            return TypedResults.Forbid();

        var error = await _employeesService.Delete(id);
        // Every error from Delete is reported as 404, whatever its type.
        if (error is not null)
            return TypedResults.NotFound(error.Error);
        return TypedResults.Ok();
    }
}
