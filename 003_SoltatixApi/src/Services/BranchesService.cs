/*
 * Reads and changes branches, opening a fresh database context from the factory for each call and
 * disposing it at the end. Reads go through WithDetails, so returned branches carry their servers
 * with cameras and their employees. Errors come back as a ServiceError in the result instead of an
 * exception. Create and Update reject a name that another branch already holds.
 */
using Microsoft.EntityFrameworkCore;
using Soltatix.Api.Db;
using Soltatix.Api.Extensions;
using Soltatix.Api.ServiceErrors;
using Soltatix.ApiProtocol.Branch;
using Soltatix.Models.Entities;
using Soltatix.Utils.Attributes.DiService;

namespace Soltatix.Api.Services;

[Scoped]
public class BranchesService(IDbContextFactory<SoltatixDb> dbFactory)
{
    public async Task<List<BranchResponseDto>> GetAll()
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var branches = await WithDetails(db).ToListAsync();
        return branches.Select(b => b.ToResponseDto()).ToList();
    }

    public async Task<(BranchResponseDto? branch, ServiceError? error)> GetById(int id)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var branch = await WithDetails(db).FirstOrDefaultAsync(b => b.Id == id);
        return branch == null
            ? (null, new ResourceNotFoundError($"Branch {id} not found"))
            : (branch.ToResponseDto(), null);
    }

    public async Task<(BranchResponseDto? branch, ServiceError? error)> Create(BranchRequestDto request)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        if (await db.Branches.AnyAsync(b => b.Name == request.Name))
        {
            return (null, new DuplicateResourceError($"Branch {request.Name} already exists"));
        }

        var branch = new Branch { Name = request.Name };
        await db.Branches.AddAsync(branch);
        // No rows written means the insert did not happen, so it is reported as an internal error.
        if (await db.SaveChangesAsync() == 0)
        {
            return (null, new InternalError($"Could not create branch {request.Name}"));
        }

        // A new branch has no servers or employees yet, so its response lists none.
        return (branch.ToResponseDto(), null);
    }

    public async Task<(BranchResponseDto? branch, ServiceError? error)> Update(int id, BranchRequestDto request)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        // FindAsync returns a tracked entity, so setting Name below is saved by SaveChangesAsync.
        var branch = await db.Branches.FindAsync(id);
        if (branch == null)
        {
            return (null, new ResourceNotFoundError($"Branch {id} not found"));
        }

        // The branch itself is excluded, so saving it under its current name is not a duplicate.
        if (await db.Branches.AnyAsync(b => b.Id != id && b.Name == request.Name))
        {
            return (null, new DuplicateResourceError($"Branch {request.Name} already exists"));
        }

        branch.Name = request.Name;
        await db.SaveChangesAsync();
        // Reads the branch again through GetById so the response includes servers, cameras and
        // employees.
        return await GetById(id);
    }

    public async Task<ServiceError?> Delete(int id)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var branch = await db.Branches.FindAsync(id);
        if (branch == null)
        {
            return new ResourceNotFoundError($"Branch {id} not found");
        }

        db.Branches.Remove(branch);
        await db.SaveChangesAsync();
        return null;
    }

    /// <summary>
    /// Loads without tracking for read-only use, bringing in servers with their cameras and the
    /// employees.
    /// </summary>
    private static IQueryable<Branch> WithDetails(SoltatixDb db) =>
        db.Branches.AsNoTracking()
            .Include(b => b.NmsServers).ThenInclude(s => s.Cameras)
            .Include(b => b.Employees);
}
