/*
 * Manages employee records and their photos. Each call opens its own database context, while photo
 * files live in a storage area named "employee-photos" and are tracked as file rows keyed by a
 * purpose built from the employee id. Search and GetById read without change tracking. Create and
 * Update save, then re-read through GetById, so callers get the same response shape, including
 * photo URLs. UploadPhotos stores the files before writing their rows in one save, and DeletePhoto
 * only flags a row as deleted, which GetById then skips. Missing records and saves that write
 * nothing are returned as ServiceError values.
 */
using Microsoft.EntityFrameworkCore;
using Soltatix.Api.Db;
using Soltatix.Api.ServiceErrors;
using Soltatix.Api.Dtos;
using Soltatix.ApiProtocol.Employee;
using Soltatix.Api.Extensions;
using Soltatix.Models.Dtos;
using Soltatix.Models.Entities;
using Upload.Core;
using Soltatix.Utils.Attributes.DiService;


namespace Soltatix.Api.Services;

/// <summary>
/// Each method creates and disposes its own context from the factory, so calls share only the
/// injected storage manager and logger.
/// </summary>
[Scoped]
public class EmployeesService(IDbContextFactory<SoltatixDb> dbFactory, StorageManager storageManager, ILogger<EmployeesService> logger)
{
    /// <summary>
    /// Filters are combined with AND. A blank name or a null id leaves that filter out, so empty
    /// parameters return every employee. Photos are not loaded here, so each result carries an
    /// empty photo list.
    /// </summary>
    public async Task<List<EmployeeResponseDto>> Search(EmployeeSearchParams searchParams)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var query = db.Employees.AsNoTracking()
            .Include(e => e.Department)
            .Include(e => e.Branch)
            .AsQueryable();
        
        if(!string.IsNullOrWhiteSpace(searchParams.FullName))
        {
            // This is a substring match on the full name, so "ann" matches "Joanna".
            query = query.Where(e => e.FullName.Contains(searchParams.FullName));
        }
        
        if(searchParams.BranchId.HasValue)
        {
            query = query.Where(e => e.BranchId == searchParams.BranchId.Value);
        }
        
        if(searchParams.DepartmentId.HasValue)
        {
            query = query.Where(e => e.DepartmentId == searchParams.DepartmentId.Value);
        }
        
        var employees = await query.ToListAsync();
        return employees.Select(e => e.ToResponseDto(new List<EmployeePhotoResponseDto>())).ToList();
    }
    
    public async Task<(EmployeeResponseDto? employee, ServiceError? error)> GetById(int id)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var employee = await db.Employees.AsNoTracking()
            .Include(e => e.Department)
            .Include(e => e.Branch)
            .FirstOrDefaultAsync(e => e.Id == id);
        
        if(employee == null)
        {
            return (null, new ResourceNotFoundError($"Employee {id} not found"));
        }
        
        // Photos are linked by this purpose value rather than by a foreign key, so an employee's
        // rows are found by comparing the purpose built from the id.
        var purpose = FilePurpose.EmployeePhoto(id);
        var photos = await db.SoltatixFiles
            .Where(f => f.Purpose == purpose)
            .Where(f => f.IsDeleted == false)
            .ToListAsync();
        
        var photoUrls = new List<EmployeePhotoResponseDto>();
        foreach(var photo in photos)
        {
            // Each photo needs its own storage lookup. A missing file is logged and skipped, so
            // the response can list fewer photos than there are rows.
            var file = await storageManager.GetFile("employee-photos", photo.Key);
            if(file is null)
            {
                logger.LogError("Could not find file {Key}", photo.Key);
                continue;
            }
            
            photoUrls.Add(new EmployeePhotoResponseDto
            {
                Id = photo.Id,
                Url = file.Url ?? ""
            });
        }
        
        return (employee.ToResponseDto(photoUrls), null);
    }
    
    public async Task<(EmployeeResponseDto? employee, ServiceError? error)> Create(EmployeeRequestDto request)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var employee = new Employee
        {
            FullName = request.FullName,
            DepartmentId = request.DepartmentId,
            BranchId = request.BranchId,
        };
        
        await db.Employees.AddAsync(employee);
        
        // SaveChangesAsync returns the number of rows written, and zero means the insert did not
        // happen.
        var saved = await db.SaveChangesAsync() > 0;
        if(!saved)
        {
            return (null, new InternalError($"Could not create employee {request.FullName}"));
        }
        
        // After the save, the new Id has been filled in, and re-reading through GetById brings in
        // Department and Branch.
        return await GetById(employee.Id);
    }
    
    public async Task<(EmployeeResponseDto? employee, ServiceError? error)> Update(int id, EmployeeRequestDto request)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        // FindAsync returns a tracked entity, so the assignments below are detected when the
        // context saves.
        var employee = await db.Employees.FindAsync(id);
        if(employee == null)
        {
            return (null, new ResourceNotFoundError("Employee not found"));
        }
        
        employee.FullName = request.FullName;
        employee.DepartmentId = request.DepartmentId;
        employee.BranchId = request.BranchId;
        
        // When all three values equal the stored ones, no row is written, the count is 0, and the
        // call returns an InternalError.
        var saved = await db.SaveChangesAsync() > 0;
        if(!saved)
        {
            return (null, new InternalError($"Could not update employee {id}"));
        }
        
        return await GetById(id);
    }
    
    public async Task<ServiceError?> UploadPhotos(int employeeId, EmployeePhotosRequestDto request)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var employee = await db.Employees.FindAsync(employeeId);
        if(employee is null)
        {
            return new ResourceNotFoundError($"Employee {employeeId} not found");
        }
         
        var uploadedFiles = new List<IFileRef>();
        foreach(var requestFile in request.Files)
        {
            try
            {
                await using var fileStream = requestFile.OpenReadStream();
                // The key is the employee id, a new GUID and the uploaded file's extension, so
                // "me.png" for employee 7 becomes "7/<guid>.png".
                var result = await storageManager.CreateFile(
                     uploadPath: "employee-photos",
                     key: $"{employeeId}/{Guid.NewGuid()}{Path.GetExtension(requestFile.FileName)}",
                     streamData: fileStream);

                uploadedFiles.Add(result);
            }
            catch(Exception e)
            {
                logger.LogError(e, "Could not upload file {FileName}", requestFile.FileName);
                // The first failing file ends the call. Files stored before it get no rows,
                // because rows are only added after the loop.
                return new InternalError($"Could not upload file {requestFile.FileName}");
            }
        }
         
        // Each stored file gets one row with the employee's photo purpose and a UTC creation time.
        var dbEntries = uploadedFiles.Select(f => new SoltatixFile
        {
            Key = f.Key,
            Purpose = FilePurpose.EmployeePhoto(employeeId),
            Format = SoltatixFileFormat.Image,
            CreatedAt = DateTime.UtcNow
        }).ToList();
         
        await db.SoltatixFiles.AddRangeAsync(dbEntries);
        await db.SaveChangesAsync();
        
        return null;
    }
    
    public async Task<ServiceError?> Delete(int id)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var employee = await db.Employees.FindAsync(id);
        if(employee == null)
        {
            return new ResourceNotFoundError($"Employee {id} not found");
        }
        
        // Only the employee row is removed here. Photo rows found by purpose are left as they are.
        db.Employees.Remove(employee);
        var saved = await db.SaveChangesAsync() > 0;
        if(!saved)
        {
            logger.LogError("Could not delete employee {Id}", id);
            return new InternalError($"Could not delete employee {id}");
        }
        
        return null;
    }
    
    public async Task<ServiceError?> DeletePhoto(int employeeId, int photoId)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        // The photo is looked up by id alone. Ownership is then checked by its purpose, so a file
        // belonging to another employee, or any other file, is reported as not found.
        var photo = await db.SoltatixFiles.FindAsync(photoId);
        if(photo == null)
        {
            return new ResourceNotFoundError($"Photo {photoId} not found");
        }
        
        var employeePhotoPurpose = FilePurpose.EmployeePhoto(employeeId);
        if(photo.Purpose != employeePhotoPurpose)
        {
            return new ResourceNotFoundError($"Photo {photoId} is not an employee photo");
        }
         
        // This is a soft delete: the storage file stays in place, and GetById filters out the row.
        // Deleting an already deleted photo writes nothing, so the count is 0 and the call returns
        // an InternalError.
        photo.IsDeleted = true;
         
        var saved = await db.SaveChangesAsync() > 0;
        if(!saved)
        {
            logger.LogError("Could not delete photo {Id}", photoId);
            return new InternalError($"Could not delete photo {photoId}");
        }
        
        return null;
    }
}
