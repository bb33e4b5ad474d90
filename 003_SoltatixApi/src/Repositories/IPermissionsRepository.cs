/*
 * Data access contract for Permission entities. It covers per-user reading and setting of
 * permission keys, plus generic get, find, add and remove operations.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Soltatix.Models.Entities;

namespace Soltatix.Api.Repositories;

public interface IPermissionsRepository
{
    Task<List<Permission>> GetPermissionsOfUser(int userId);
    Task<List<string>> SetPermissionsOfUser(int userId, List<string> permissionKeys);
    Task<Permission?> GetByIdAsync(int id);
    Task<IEnumerable<Permission>> GetAllAsync(bool includeDeleted = false, bool trackEntities = true);
    /// <summary>
    /// This takes an expression tree rather than a plain delegate, so an implementation can
    /// translate the filter instead of only running it in memory.
    /// </summary>
    Task<IEnumerable<Permission>> FindAllAsync(System.Linq.Expressions.Expression<System.Func<Permission, bool>> expression);
    Task<Permission?> FindAsync(System.Linq.Expressions.Expression<System.Func<Permission, bool>> expression);
    Task AddAsync(Permission entity);
    Task AddRangeAsync(IEnumerable<Permission> entities);
    Task RemoveAsync(Permission entity);
    Task RemoveRangeAsync(IEnumerable<Permission> entities);
}
