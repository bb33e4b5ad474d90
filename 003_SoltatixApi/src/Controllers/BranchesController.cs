/*
 * Exposes branch create, read, update and delete under Api/Branches, with each action first asking
 * PermissionsService about the calling user, identified by User.GetUserId(), and then delegating
 * to BranchesService. Single-branch actions build a permission key from the route id, Read for
 * fetching and Write for updating or deleting, and return Forbid before touching the service when
 * it is refused. Listing skips the upfront check and instead filters the full branch list down to
 * what the user may access. Service results come back as a (response, error) pair, and the error
 * is translated into Conflict, UnprocessableEntity or NotFound.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Soltatix.Api.Services;
using Soltatix.Api.Extensions;
using Soltatix.Models.Entities;
using Soltatix.ApiProtocol.Branch;
using Soltatix.Utils.Dtos;

namespace Soltatix.Api.Controllers;

[ApiController]
[Route("Api/[controller]")]
public class BranchesController : ControllerBase
{
    private readonly BranchesService branchesService;
    private readonly PermissionsService permissionsService;

    public BranchesController(BranchesService branchesService, PermissionsService permissionsService)
    {
        this.branchesService = branchesService;
        this.permissionsService = permissionsService;
    }

    [HttpGet]
    public async Task<Results<Ok<List<BranchResponseDto>>, UnauthorizedHttpResult>> GetAll()
    {
        var allBranches = await branchesService.GetAll();
        // Branches the user has no permission for are dropped rather than failing the request, and
        // each branch is matched to its permission by its Id.
        var filteredBranches = await permissionsService.SelectAllowed<Branch, BranchResponseDto>(User.GetUserId(), allBranches, x => x.Id);
        return TypedResults.Ok(filteredBranches.ToList());
    }

    [HttpPost]
    public async Task<Results<Ok<BranchResponseDto>, Conflict<string>, UnprocessableEntity<string>, ForbidHttpResult>> Create([FromBody] BranchRequestDto request)
    {
        // Creating needs Write on every branch (ForAll), since no id exists yet to check against.
        var allowed = await permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.ForAll<Branch>(AccessType.Write));
        if (!allowed)
        {
            return TypedResults.Forbid();
        }
        var (response, error) = await branchesService.Create(request);
        // A duplicate becomes 409 Conflict and an internal error becomes 422, each carrying the
        // service's message string as the body.
        if (error is Api.ServiceErrors.DuplicateResourceError duplicate)
        {
            return TypedResults.Conflict(duplicate.Error);
        }
        if (error is Api.ServiceErrors.InternalError internalError)
        {
            return TypedResults.UnprocessableEntity(internalError.Error);
        }
        return TypedResults.Ok(response);
    }

    /// <summary>
    /// The int route constraint means non-numeric ids never reach this action.
    /// </summary>
    [HttpGet("{id:int}")]
    public async Task<Results<Ok<BranchResponseDto>, NotFound<string>, ForbidHttpResult>> GetById(int id)
    {
        var allowed = await permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<Branch>(id, AccessType.Read));
        if (!allowed)
        {
            return TypedResults.Forbid();
        }

        var (response, error) = await branchesService.GetById(id);
        // Any service error here is reported as 404 with its message, whatever kind of error it
        // is.
        if (error is not null)
        {
            return TypedResults.NotFound(error.Error);
        }
        return TypedResults.Ok(response);
    }

    [HttpPut("{id:int}")]
    public async Task<Results<Ok<BranchResponseDto>, NotFound<string>, UnprocessableEntity<string>, ForbidHttpResult>> Update(
        int id,
        [FromBody] BranchRequestDto request)
    {
        var allowed = await permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<Branch>(id, AccessType.Write));
        if (!allowed)
        {
            return TypedResults.Forbid();
        }
        // Validation runs after the permission check, so a caller without Write gets Forbid even
        // when the name is blank.
        if (string.IsNullOrWhiteSpace(request.Name))
        {
            return TypedResults.UnprocessableEntity("Name is required");
        }
        var (response, error) = await branchesService.Update(id, request);
        if (error is not null)
        {
            return TypedResults.NotFound(error.Error);
        }
        return TypedResults.Ok(response);
    }

    [HttpDelete("{id:int}")]
    public async Task<Results<Ok, NotFound<string>, ForbidHttpResult>> Delete(int id)
    {
        var allowed = await permissionsService.IsUserAllowed(User.GetUserId(), PermissionKey.For<Branch>(id, AccessType.Write));
        if (!allowed)
        {
            return TypedResults.Forbid();
        }
        // Delete returns only an error, which is null on success.
        var error = await branchesService.Delete(id);
        if (error is not null)
        {
            return TypedResults.NotFound(error.Error);
        }
        return TypedResults.Ok();
    }
}
