using System.Collections.Concurrent;
using Microsoft.EntityFrameworkCore;
using Soltatix.Api.Db;
using Soltatix.Models.Entities;
using Soltatix.Utils;
using Soltatix.Utils.Dtos;
using Soltatix.Utils.Attributes.DiService;

namespace Soltatix.Api.Repositories;

/// <summary>
/// One instance serves every request, so the cache is shared.
/// </summary>
[Singleton<IPermissionsRepository>]
public class PermissionsRepository(IDbContextFactory<SoltatixDb> dbFactory) : IPermissionsRepository
{
	private readonly IDbContextFactory<SoltatixDb> _dbFactory = dbFactory;

	/// <summary>
	/// Starts true so the first read fills the cache from the database.
	/// </summary>
	private bool _cacheInvalid = true;
	/// <summary>
	/// Counts the writes that have saved, so a reload can tell that one saved while it ran.
	/// </summary>
	private int _savedWrites;
	private ConcurrentBag<Permission> _permissionsCache = [];


	public async Task<List<Permission>> GetPermissionsOfUser(int userId)
	{
		if (_cacheInvalid)
		{
			await ReloadCache();
		}

		// Copied into a new list, so callers get a snapshot of this user's entries.
		return [.. _permissionsCache.Where(p => p.UserId == userId)];
	}

	public async Task<Permission?> GetByIdAsync(int id)
	{
		if (_cacheInvalid)
		{
			await ReloadCache();
		}

		return _permissionsCache.FirstOrDefault(p => p.Id == id);
	}

	public async Task<IEnumerable<Permission>> GetAllAsync(bool includeDeleted = false, bool trackEntities = true)
	{
		if (_cacheInvalid)
		{
			await ReloadCache();
		}

		// Returns the shared bag itself; the arguments have no effect here.
		return _permissionsCache;
	}

	public async Task<IEnumerable<Permission>> FindAllAsync(System.Linq.Expressions.Expression<Func<Permission, bool>> expression)
	{
		if (_cacheInvalid)
		{
			await ReloadCache();
		}

		// The expression is compiled and run in memory, not sent to the database.
		var compiled = expression.Compile();
		return _permissionsCache.Where(compiled);
	}

	public async Task<Permission?> FindAsync(System.Linq.Expressions.Expression<Func<Permission, bool>> expression)
	{
		if (_cacheInvalid)
		{
			await ReloadCache();
		}

		var compiled = expression.Compile();
		return _permissionsCache.Where(compiled)
			.FirstOrDefault();
	}

	public async Task AddAsync(Permission entity)
	{
		// Flagged before saving, so a failed save still forces a reload, and again once saved, so a
		// reload that ran meanwhile is done again.
		_cacheInvalid = true;

		await using var db = await _dbFactory.CreateDbContextAsync();
		await db.Permissions.AddAsync(entity);
		await db.SaveChangesAsync();
		MarkSaved();
	}

	public async Task AddRangeAsync(IEnumerable<Permission> entities)
	{
		_cacheInvalid = true;

		await using var db = await _dbFactory.CreateDbContextAsync();
		await db.Permissions.AddRangeAsync(entities);
		await db.SaveChangesAsync();
		MarkSaved();
	}

	public async Task RemoveRangeAsync(IEnumerable<Permission> entities)
	{
		_cacheInvalid = true;

		await using var db = await _dbFactory.CreateDbContextAsync();
		db.Permissions.RemoveRange(entities);
		await db.SaveChangesAsync();
		MarkSaved();
	}

	public async Task UpdateAsync(Permission entity)
	{
		_cacheInvalid = true;

		await using var db = await _dbFactory.CreateDbContextAsync();
		db.Permissions.Update(entity);
		await db.SaveChangesAsync();
		MarkSaved();
	}

	public async Task RemoveAsync(Permission entity)
	{
		_cacheInvalid = true;

		await using var db = await _dbFactory.CreateDbContextAsync();
		db.Permissions.Remove(entity);
		await db.SaveChangesAsync();
		MarkSaved();
	}

	private async Task ReloadCache()
	{
		await using var db = await _dbFactory.CreateDbContextAsync();

		var savedWrites = _savedWrites;
		var allPermissions = await db.Permissions.ToListAsync();
		// Swapped in whole, so a concurrent reader or reload sees the old set or the new one, never
		// a partial or doubled one.
		_permissionsCache = new ConcurrentBag<Permission>(allPermissions);

		// Set only after the refill completes, so a thrown query leaves the cache invalid; a write
		// that saved while the query ran leaves it invalid too.
		_cacheInvalid = savedWrites != _savedWrites;
	}

	private void MarkSaved()
	{
		Interlocked.Increment(ref _savedWrites);
		_cacheInvalid = true;
	}

	public async Task<List<string>> SetPermissionsOfUser(int userId, List<string> permissionKeys)
	{
		// delete all permissions of user, then insert the given ones
		await using var db = await _dbFactory.CreateDbContextAsync();

		var existingPermissions = await db.Permissions.Where(p => p.UserId == userId).ToListAsync();
		db.Permissions.RemoveRange(existingPermissions);

		List<PermissionKey> keysConverted = [];
		foreach (var pkRaw in permissionKeys)
		{
			var success = PermissionKey.TryParse(pkRaw, out var pkConverted);
			if (!success)
			{
				// One unparseable key aborts everything; nothing is saved, since the removal above
				// is never committed.
				return [];
			}

			keysConverted.Add(pkConverted);
		}

		if (keysConverted.Count == 0)
		{
			// An empty list only removes the existing permissions.
			_cacheInvalid = true;
			await db.SaveChangesAsync();
			MarkSaved();
			return [];
		}

		_cacheInvalid = true;

		var permissions = keysConverted.Select(p => new Permission
		{
			UserId = userId,
			Key = p
		});
		await db.Permissions.AddRangeAsync(permissions);

		// Removal and insert go out in one SaveChanges call.
		var inserted = await db.SaveChangesAsync();
		MarkSaved();
		// Zero affected rows yields an empty list, same as the failure paths.
		return inserted == 0 ? [] : keysConverted.Select(p => p.ToString()).ToList();
	}
}
