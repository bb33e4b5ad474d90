/*
 * Builds lists of permission keys for entity types and app functionalities, and answers access
 * questions for a user through the permissions repository. Resource keys come from a database
 * context that is created per call and then disposed. Access checks try an exact key first and
 * fall back to its wildcard form. The SelectAllowed overloads filter a sequence by read grants,
 * and a read wildcard lets everything through.
 */
using Microsoft.EntityFrameworkCore;
using Soltatix.Api.Db;
using Soltatix.Api.Repositories;
using Soltatix.Models;
using Soltatix.ApiProtocol.Permission;
using Soltatix.Models.Entities;
using Soltatix.Models.Interfaces;
using Soltatix.Utils.Attributes.DiService;
using Soltatix.Utils.Dtos;
using System.Linq.Expressions;

namespace Soltatix.Api.Services;

[Scoped]
public class PermissionsService
{
  private readonly IPermissionsRepository _permissionsRepository;
  /// <summary>
  /// A factory is used so each listing call opens and disposes its own context instead of holding
  /// one for the service's lifetime.
  /// </summary>
  private readonly IDbContextFactory<SoltatixDb> _dbFactory;

  public PermissionsService(IPermissionsRepository permissionsRepository, IDbContextFactory<SoltatixDb> dbFactory)
  {
    _permissionsRepository = permissionsRepository;
    _dbFactory = dbFactory;
  }

  ///<summary>
  /// Every PermissionKey for a given resource type:
  /// wildcards plus one per existing entity Id.
  ///</summary>
  public async Task<List<PermissionKeyResponseDto>> GetAllPermissionKeysFor<TResource>()
    where TResource : EntityBase, ILabelledEntity
  {

    List<PermissionKeyResponseDto> permissionKeys = new List<PermissionKeyResponseDto>();
    SoltatixDb db = await _dbFactory.CreateDbContextAsync();
    try
    {
      List<TResource> resources = await db.Set<TResource>().ToListAsync();
      string resourceName = typeof(TResource).Name;

      // Both wildcard entries get the same label, so only the key text tells Read from Write. The
      // order is the read wildcard, the write wildcard, then every read key, then every write key.
      // For example, 3 entities give 8 entries.
      permissionKeys.Add(new(PermissionKey.ForAll<TResource>(AccessType.Read).ToString(), $"All {resourceName}"));
      permissionKeys.Add(new(PermissionKey.ForAll<TResource>(AccessType.Write).ToString(), $"All {resourceName}"));

      permissionKeys.AddRange(resources.Select(e => new PermissionKeyResponseDto(PermissionKey.For<TResource>(e.Id, AccessType.Read).ToString(), e.Label)));
      permissionKeys.AddRange(resources.Select(e => new PermissionKeyResponseDto(PermissionKey.For<TResource>(e.Id, AccessType.Write).ToString(), e.Label)));

      return permissionKeys;
    }
    finally
    {
      // Runs even if the query throws, so the context is always released.
      await db.DisposeAsync();
    }
  }

  public ValueTask<IEnumerable<PermissionKeyResponseDto>> GetAppFunctionalityPermissionKeys()
  {

    // Both sequences are lazy and are only built when the caller enumerates the result. The work
    // is synchronous, hence FromResult.
    var read = AppFunctionality.Functionalities.Select(x =>
      new PermissionKeyResponseDto(PermissionKey.For<AppFunctionality>(x.Id, AccessType.Read).ToString(), x.Label)
    );

    var write = AppFunctionality.Functionalities.Select(x =>
      new PermissionKeyResponseDto(PermissionKey.For<AppFunctionality>(x.Id, AccessType.Write).ToString(), x.Label)
    );
    return ValueTask.FromResult(read.Concat(write));
  }

  public async Task<bool> IsUserAllowed(int userId, PermissionKey permissionKey)
  {
    Permission? exactMatch = await _permissionsRepository.FindAsync(p => p.UserId == userId && p.Key.Equals(permissionKey));
    // A wildcard request is granted only by an identical wildcard grant. There is no broader
    // fallback.
    if (permissionKey.IsWildcard)
    {
      return exactMatch != null;
    }

    if (exactMatch != null)
    {
      return true;
    }

    // A specific key that has no exact grant is checked against its ToWildcard form, so this
    // method makes at most two repository lookups.
    Permission? wildcardMatch = await _permissionsRepository.FindAsync(p => p.UserId == userId && p.Key.Equals(permissionKey.ToWildcard()));
    return wildcardMatch != null;
  }

  public async Task<IEnumerable<TResource>> SelectAllowed<TResource>(int userId, IEnumerable<TResource> source)
    where TResource : EntityBase
  {

    // Only Read access is considered. A read wildcard returns the source unchanged, without
    // filtering.
    PermissionKey wildcardKey = PermissionKey.ForAll<TResource>(AccessType.Read);

    Permission? wildcard = await _permissionsRepository.FindAsync(p => p.UserId == userId && p.Key.Equals(wildcardKey));
    if (wildcard != null) return source;

    // Only per-id, non-wildcard read grants for the same resource name are loaded.
    IEnumerable<Permission> read = await _permissionsRepository.FindAllAsync(p =>
      p.UserId == userId &&
      p.Key.ResourceName == wildcardKey.ResourceName &&
      p.Key.AccessType == AccessType.Read &&
      !p.Key.IsWildcard);

    // Ids are compared as int?, so grants with a null ResourceId never match. For example, grants
    // for ids 2 and 5 with source ids 1, 2 and 3 keep only 2.
    IEnumerable<int?> readAllowedIds = read.Select(p => p.Key.ResourceId);
    return source.Where(s => readAllowedIds.Contains(s.Id));
  }

  /// <summary>
  /// TResource only picks the resource name. The items can be of another type, and keySelector maps
  /// each one to the resource id that is checked.
  /// </summary>
  public async Task<IEnumerable<TSource>> SelectAllowed<TResource, TSource>(int userId, IEnumerable<TSource> source, Func<TSource, int> keySelector)
    where TResource : EntityBase
  {

    PermissionKey wildcardKey = PermissionKey.ForAll<TResource>(AccessType.Read);

    Permission? wildcard = await _permissionsRepository.FindAsync(p => p.UserId == userId && p.Key.Equals(wildcardKey));
    if (wildcard != null) return source;

    IEnumerable<Permission> read = await _permissionsRepository.FindAllAsync(p =>
      p.UserId == userId &&
      p.Key.ResourceName == wildcardKey.ResourceName &&
      p.Key.AccessType == AccessType.Read &&
      !p.Key.IsWildcard);

    IEnumerable<int?> permittedKeys = read.Select(p => p.Key.ResourceId);
    return source.Where(s => permittedKeys.Contains(keySelector(s)));
  }

  public async Task<List<string>> SetPermissions(SetPermissionsRequestDto request)
  {
    // The returned keys are the ones now stored for the user; an empty list means nothing was
    // added.
    return await _permissionsRepository.SetPermissionsOfUser(request.UserId, request.Permissions);
  }

}
