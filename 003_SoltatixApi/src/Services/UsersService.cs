/*
 * Manages user accounts and their permissions: it creates users with a hashed password and a
 * default set of monitoring windows, deletes and reads users, and grants or revokes permission
 * keys. Each method opens its own database context from the factory and disposes it on return, so
 * no context is shared between calls. Permission reads and writes go through the permissions
 * repository rather than that context. Failures come back as a ServiceError value, alone or in a
 * tuple, and a null error means success.
 */
using Microsoft.EntityFrameworkCore;
using Soltatix.Api.Db;
using Soltatix.Api.Extensions;
using Soltatix.Api.Repositories;
using Soltatix.Api.ServiceErrors;
using Soltatix.ApiProtocol.Permission;
using Soltatix.ApiProtocol.UserDtos;
using Soltatix.Models.Entities;
using Soltatix.Utils.Attributes.DiService;
using Soltatix.Utils.Dtos;
using Soltatix.Utils.Helpers;
using Permission = Soltatix.Models.Entities.Permission;

namespace Soltatix.Api.Services;

[Scoped]
public class UsersService
{
    private readonly IDbContextFactory<SoltatixDb> _dbFactory;
    private readonly IPermissionsRepository _permissionsRepository;

    public UsersService(IDbContextFactory<SoltatixDb> dbFactory, IPermissionsRepository permissionsRepository)
    {
        _dbFactory = dbFactory;
        _permissionsRepository = permissionsRepository;
    }

    public async Task<(UserResponseDto?, ServiceError?)> CreateUserAsync(UserRequestDto request)
    {
        // Any validation message rejects the request before the database is touched. All messages
        // are joined with ", " into one UnprocessableModelError.
        var validationResults = request.Validate().ToList();
        if (validationResults.Count > 0)
        {
            var strErrorMessage = string.Join(", ", validationResults);
            return (null, new UnprocessableModelError(strErrorMessage));
        }

        // Every new user gets four monitoring windows, sized 2x2, 4x4, 8x8 and 16x16, and only the
        // 2x2 one is marked default. They are stored together with the user when it is added.
        var newUser = new User
        {
            Username = request.Username,
            CreatedTimestamp = DateTime.UtcNow,
            PasswordHash = CryptoHelpers.CreatePasswordHash(request.Password),
            MonitoringWindows = new List<MonitoringWindow>
            {
                new()
                {
                    Dimensions = new Dimensions(2, 2),
                    IsDefault = true,
                    Name = "View 2x2",
                },
                new()
                {
                    Dimensions = new Dimensions(4, 4),
                    IsDefault = false,
                    Name = "View 4x4",
                },
                new()
                {
                    Dimensions = new Dimensions(8, 8),
                    IsDefault = false,
                    Name = "View 8x8",
                },
                new()
                {
                    Dimensions = new Dimensions(16, 16),
                    IsDefault = false,
                    Name = "View 16x16",
                }
            }
        };

        await using var db = await _dbFactory.CreateDbContextAsync();
        // Every user is loaded and compared in memory, ignoring case under the invariant culture.
        // A request for "Alice" is therefore rejected when "alice" already exists.
        var users = await db.Users.ToListAsync();
        if (users.Any(u => u.Username.Equals(newUser.Username, StringComparison.InvariantCultureIgnoreCase)))
            return (null, new DuplicateResourceError("Username already exists"));

        await db.Users.AddAsync(newUser);

        var numUpdates = await db.SaveChangesAsync();
        // SaveChangesAsync returns the number of rows written, so zero means nothing was stored.
        if (numUpdates == 0) return (null, new InternalError("Could not create user"));

        return (newUser.ToResponseDto(), null);
    }

    public async Task<ServiceError?> DeleteUserAsync(int id)
    {
        await using var db = await _dbFactory.CreateDbContextAsync();
        // FindAsync looks the user up by primary key, and an unknown id yields
        // ResourceNotFoundError.
        var userToDelete = await db.Users.FindAsync(id);
        if (userToDelete is null) return new ResourceNotFoundError($"User {id} not found");
        db.Users.Remove(userToDelete);
        await db.SaveChangesAsync();
        return null;
    }

    public async Task<List<UserResponseDto>> GetAllUsersAsync()
    {
        await using var db = await _dbFactory.CreateDbContextAsync();
        var users = await db.Users.Include(u => u.Permissions).ToListAsync();
        return users.Select(u => u.ToResponseDto()).ToList();
    }

    public async Task<(UserResponseDto? Dto, ServiceError? Error)> GetUserAsync(int id)
    {
        await using var db = await _dbFactory.CreateDbContextAsync();
        // The entity is only read and mapped, so it is loaded without change tracking. Its
        // permissions are included because the response DTO is built from them.
        var user = await db.Users.AsNoTracking()
            .Include(u => u.Permissions).FirstOrDefaultAsync(u => u.Id == id);
        if (user is null) return (null, new ResourceNotFoundError($"User {id} not found"));

        return (user.ToResponseDto(), null);
    }

    public async Task<(List<PermissionDto>?, ServiceError?)> GivePermissionsAsync(UserPermissionDto userPermissionDto)
    {
        await using var db = await _dbFactory.CreateDbContextAsync();
        var user = await db.Users.FindAsync(userPermissionDto.UserId);
        if (user is null) return (null, new ResourceNotFoundError($"User {userPermissionDto.UserId} not found"));

        // Requested keys that the user already holds are dropped by comparing string forms. For
        // example, a user with A who requests A and B goes on with only B. If nothing is left, the
        // current permissions are returned unchanged.
        var existingKeys = await _permissionsRepository.GetPermissionsOfUser(userPermissionDto.UserId);
        var existingPermissionKeys = existingKeys.Select(p => p.Key.ToString());
        var filteredPermissionKeys =
            userPermissionDto.PermissionKeys.Where(pk => !existingPermissionKeys.Contains(pk)).ToArray();
        if (filteredPermissionKeys.Length == 0) 
            return (existingKeys.Select(p => p.ToResponseDto()).ToList(), null);


        var pks = new List<PermissionKey>();
        foreach (var item in filteredPermissionKeys)
        {
            // One unparsable key aborts the whole call before anything is stored, reported as
            // ResourceNotFoundError.
            var success = PermissionKey.TryParse(item, out var pk);
            if (!success) return (null, new ResourceNotFoundError($"Could not parse {item}"));
            pks.Add(pk);
        }

        var newPermissions = pks.Select(pKey => new Permission
        {
            UserId = userPermissionDto.UserId, Key = pKey
        }).ToList();

        await _permissionsRepository.AddRangeAsync(newPermissions);

        // Only the newly added permissions are returned, unlike the early return, which lists the
        // existing ones.
        return (newPermissions.Select(p => p.ToResponseDto()).ToList(), null);
    }

    public async Task<ServiceError?> RemovePermissionAsync(UserPermissionDto userPermissionDto)
    {
        var toRemove = new List<Permission>();
        foreach (var pKeyStr in userPermissionDto.PermissionKeys)
        {
            // Each requested key is looked up on its own by user id and the key's string form.
            // Keys the user does not hold are skipped, so success is reported even when nothing is
            // removed.
            var p = await _permissionsRepository.FindAsync(p =>
                p.UserId == userPermissionDto.UserId && p.Key.ToString() == pKeyStr);
            if (p is not null) toRemove.Add(p);
        }

        await _permissionsRepository.RemoveRangeAsync(toRemove);
        return null;
    }
}
