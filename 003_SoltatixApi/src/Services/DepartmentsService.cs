/*
 * Reads and changes departments, opening a fresh database context from the factory for each call.
 * Departments load without their employees. Each result pairs a response with a ServiceError, and
 * one of the two is null. Create and Update refuse a name that another department holds. Create
 * and Delete report an internal error when SaveChangesAsync writes no rows.
 */
using Microsoft.EntityFrameworkCore;
using Soltatix.Api.Db;
using Soltatix.Api.Extensions;
using Soltatix.Api.ServiceErrors;
using Soltatix.ApiProtocol.Department;
using Soltatix.Models.Entities;
using Soltatix.Utils.Attributes.DiService;

namespace Soltatix.Api.Services;

[Scoped]
public class DepartmentsService(IDbContextFactory<SoltatixDb> dbFactory)
{
    public async Task<List<DepartmentResponseDto>> GetAll()
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var departments = await db.Departments.AsNoTracking().ToListAsync();
        return departments.Select(d => d.ToResponseDto()).ToList();
    }

    public async Task<(DepartmentResponseDto? department, ServiceError? error)> GetById(int id)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var department = await db.Departments.AsNoTracking().FirstOrDefaultAsync(d => d.Id == id);
        return department == null
            ? (null, new ResourceNotFoundError($"Department {id} not found"))
            : (department.ToResponseDto(), null);
    }

    public async Task<(DepartmentResponseDto? department, ServiceError? error)> Create(DepartmentRequestDto request)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        if (await db.Departments.AnyAsync(d => d.Name == request.Name))
        {
            return (null, new DuplicateResourceError($"Department {request.Name} already exists"));
        }

        var department = new Department { Name = request.Name };
        await db.Departments.AddAsync(department);
        if (await db.SaveChangesAsync() == 0)
        {
            return (null, new InternalError($"Could not create department {request.Name}"));
        }

        return (department.ToResponseDto(), null);
    }

    public async Task<(DepartmentResponseDto? department, ServiceError? error)> Update(int id, DepartmentRequestDto request)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        // FindAsync returns a tracked entity, so the rename below is saved.
        var department = await db.Departments.FindAsync(id);
        if (department == null)
        {
            return (null, new ResourceNotFoundError($"Department {id} not found"));
        }

        // Excluding the department's own id lets it keep its current name.
        if (await db.Departments.AnyAsync(d => d.Id != id && d.Name == request.Name))
        {
            return (null, new DuplicateResourceError($"Department {request.Name} already exists"));
        }

        department.Name = request.Name;
        await db.SaveChangesAsync();
        // The response is built from the updated entity in memory, without a second read.
        return (department.ToResponseDto(), null);
    }

    public async Task<ServiceError?> Delete(int id)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var department = await db.Departments.FindAsync(id);
        if (department == null)
        {
            return new ResourceNotFoundError($"Department {id} not found");
        }

        db.Departments.Remove(department);
        // Zero affected rows means the delete did not reach the database.
        if (await db.SaveChangesAsync() == 0)
        {
            return new InternalError($"Could not delete department {id}");
        }

        return null;
    }
}
