/*
 * These HTTP endpoints under Api/Users read, list, create and delete users and grant or revoke
 * their permissions. Each action that targets a user id, and user creation, first asks
 * PermissionsService whether the caller (from User.GetUserId()) holds the matching Read or Write
 * key. If not, it returns 403 before UsersService is touched. Service calls return a result paired
 * with an error object, and the error's runtime type chooses the HTTP result. The list endpoint
 * does not check first; it filters the loaded users through SelectAllowed instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Soltatix.Api.Extensions;
using Soltatix.Api.Services;
using Soltatix.ApiProtocol.UserDtos;
using Soltatix.Api.ServiceErrors;
using Soltatix.Utils.Dtos;
using Soltatix.ApiProtocol.Permission;

namespace Soltatix.Api.Controllers;

[ApiController]
[Route("Api/[controller]")]
public class UsersController : ControllerBase
{
    private readonly UsersService _usersService;
    private readonly PermissionsService _permissionsService;

    public UsersController(UsersService usersService, PermissionsService permissionsService)
    {
        this._usersService = usersService;
        this._permissionsService = permissionsService;
    }

    [HttpGet("{id:int}")]
    public async Task<Results<Ok<UserResponseDto>, NotFound<string>, ForbidHttpResult>> UserById(int id)
    {
        // Read access to this specific user id is checked before the lookup, so a caller without
        // it gets 403 even for an id that does not exist.
        if (!(await _permissionsService.IsUserAllowed(User.GetUserId(),
                    PermissionKey.For<Models.Entities.User>(id, AccessType.Read))))
        {
            return TypedResults.Forbid();
        }

        var (userDto, error) = await _usersService.GetUserAsync(id);
        // Only a ResourceNotFoundError becomes 404. Any other non-null error falls through to Ok
        // with whatever userDto holds.
        if (error is ResourceNotFoundError notFoundError)
            return TypedResults.NotFound(notFoundError.Error);
        return TypedResults.Ok(userDto);
    }

    [HttpGet]
    public async Task<Results<Ok<List<UserResponseDto>>, UnauthorizedHttpResult>> AllUsers()
    {
        // Every user is loaded first. SelectAllowed then keeps the ones the caller may access,
        // keyed by each DTO's Id. A caller with no rights still gets 200 with an empty list.
        var users = await _usersService.GetAllUsersAsync();
        var usersToAccess = (await _permissionsService.SelectAllowed<Models.Entities.User, UserResponseDto>(User.GetUserId(), users, u => u.Id)).ToList();
        return TypedResults.Ok(usersToAccess);
    }

    [HttpPost]
    public async Task<Results<Ok<UserResponseDto>, Conflict<string>, UnprocessableEntity<string>, ForbidHttpResult>> CreateUser(
        [FromBody] UserRequestDto userRequestDto)
    {
        // ForAll builds a key for the whole User type, because a user being created has no id to
        // check against yet.
        if (!(await _permissionsService.IsUserAllowed(User.GetUserId(),
                    PermissionKey.ForAll<Models.Entities.User>(AccessType.Write))))
        {
            return TypedResults.Forbid();
        }

        var (dto, error) = await _usersService.CreateUserAsync(userRequestDto);
        // A duplicate maps to 409 and an unprocessable model to 422. No error gives 200 with the
        // new DTO, and any other error type throws NotSupportedException carrying its message.
        return error switch
        {
            DuplicateResourceError duplicateResourceError => TypedResults.Conflict(duplicateResourceError.Error),
            UnprocessableModelError unprocessableModelError => TypedResults.UnprocessableEntity(unprocessableModelError
                .Error),
            null => TypedResults.Ok(dto!),
            _ => throw new System.NotSupportedException(error.Error)
        };
    }

    [HttpDelete("{id:int}")]
    public async Task<Results<Ok, NotFound<string>, ForbidHttpResult>> DeleteUser(int id)
    {
        // Deleting requires Write on that particular user id.
        if (!(await _permissionsService.IsUserAllowed(User.GetUserId(),
                    PermissionKey.For<Models.Entities.User>(id, AccessType.Write))))
        {
            return TypedResults.Forbid();
        }

        // As in UserById, only a not-found error changes the response, and anything else returns
        // 200.
        var error = await _usersService.DeleteUserAsync(id);
        if (error is ResourceNotFoundError notFoundError)
            return TypedResults.NotFound(notFoundError.Error);
        return TypedResults.Ok();
    }

    [HttpGet("Permissions")]
    public async Task<Results<Ok<List<PermissionKeyResponseDto>>, ForbidHttpResult>> Permissions()
    {
        // Keys are gathered per entity type, plus the app-wide functionality keys, and
        // concatenated in this fixed order into one list.
        var branches = await _permissionsService.GetAllPermissionKeysFor<Models.Entities.Branch>();
        var departments = await _permissionsService.GetAllPermissionKeysFor<Models.Entities.Department>();
        var employees = await _permissionsService.GetAllPermissionKeysFor<Models.Entities.Employee>();
        var servers = await _permissionsService.GetAllPermissionKeysFor<Models.Entities.NmsServer>();
        var cameras = await _permissionsService.GetAllPermissionKeysFor<Models.Entities.NmsCamera>();
        var users = await _permissionsService.GetAllPermissionKeysFor<Models.Entities.User>();
        var appPermissions = await _permissionsService.GetAppFunctionalityPermissionKeys();

        var permissions = branches
           .Concat(departments)
           .Concat(employees)
           .Concat(servers)
           .Concat(cameras)
           .Concat(users)
           .Concat(appPermissions)
           .ToList();

        return TypedResults.Ok(permissions);
    }

    [HttpPost("GivePermission")]
    public async Task<Results<Ok<List<PermissionDto>>, NotFound<string>, ForbidHttpResult>> GivePermission(
        [FromBody] UserPermissionDto request)
    {
        // Granting permissions counts as writing to the target user, so Write on request.UserId is
        // checked rather than a permission-specific key.
        if (!(await _permissionsService.IsUserAllowed(User.GetUserId(),
                    PermissionKey.For<Models.Entities.User>(request.UserId, AccessType.Write))))
        {
            return TypedResults.Forbid();
        }

        var (permissions, error) = await _usersService.GivePermissionsAsync(request);
        if (error is ResourceNotFoundError notFoundError)
            return TypedResults.NotFound(notFoundError.Error);
        // The null-forgiving operator relies on permissions being set whenever no not-found error
        // comes back.
        return TypedResults.Ok(permissions!);
    }

    [HttpDelete("RemovePermission")]
    public async Task<Results<Ok, UnprocessableEntity<string>, ForbidHttpResult>> RemovePermission(
        [FromBody] UserPermissionDto userPermissionDto)
    {
        if (!(await _permissionsService.IsUserAllowed(User.GetUserId(),
                    PermissionKey.For<Models.Entities.User>(userPermissionDto.UserId, AccessType.Write))))
        {
            return TypedResults.Forbid();
        }

        var error = await _usersService.RemovePermissionAsync(userPermissionDto);
        if (error is null)
            return TypedResults.Ok();
        // Unlike the other actions, any error here, whatever its type, becomes 422 with its
        // message.
        return TypedResults.UnprocessableEntity(error.Error);
    }
}
