/*
 * Manages a user's monitoring windows and the cameras assigned to positions inside them, stored
 * through Entity Framework Core. Each method creates its own context from the factory and disposes
 * it when it returns, so no tracked entities carry over between calls. Every query is filtered by
 * userId, so a window owned by another user is reported as not found. Errors come back as
 * ServiceError values rather than exceptions, and a save that writes zero rows is treated as an
 * internal error.
 */
using Microsoft.EntityFrameworkCore;
using Soltatix.Api.Db;
using Soltatix.Api.Extensions;
using Soltatix.Api.ServiceErrors;
using Soltatix.ApiProtocol.MonitoringWindow;
using Soltatix.Models.Entities;
using Soltatix.Utils.Attributes.DiService;

namespace Soltatix.Api.Services;

[Scoped]
public class MonitoringWindowsService(
    IDbContextFactory<SoltatixDb> dbFactory,
    ILogger<MonitoringWindowsService> logger)
{
    public async Task<List<MonitoringWindowResponseDto>> GetAll(int userId)
    {
        await using SoltatixDb db = await dbFactory.CreateDbContextAsync();

        // Read-only, so tracking is skipped. Cameras and their NmsCamera are loaded eagerly
        // because ToResponseDto reads them from memory.
        var monitoringWindows = await db.MonitoringWindows
            .AsNoTracking()
            .Where(w => w.UserId == userId)
            .Include(w => w.Cameras)
            .ThenInclude(c => c.NmsCamera)
            .ToListAsync();
        

        return monitoringWindows
            .Select(w => w.ToResponseDto())
            .ToList();
    }

    /// <summary>
    /// Exactly one element of the returned tuple is non-null.
    /// </summary>
    public async Task<(MonitoringWindowResponseDto? Window, ServiceError? Error)> GetById(int id, int userId)
    {
        await using SoltatixDb db = await dbFactory.CreateDbContextAsync();

        var monitoringWindow = await db.MonitoringWindows
            .AsNoTracking()
            .Include(w => w.Cameras)
            .ThenInclude(c => c.NmsCamera)
            .FirstOrDefaultAsync(w => w.Id == id && w.UserId == userId);

        if (monitoringWindow == null)
        {
            return (null, new ResourceNotFoundError($"Monitoring window {id} not found"));
        }

        return (monitoringWindow.ToResponseDto(), null);
    }

    public async Task<(MonitoringWindowResponseDto? MonitoringWindowResponseDto, ServiceError? Error)> Create(
        MonitoringWindowRequestDto request, 
        int userId)
    {
        await using SoltatixDb db = await dbFactory.CreateDbContextAsync();

        var window = new MonitoringWindow
        {
            Name = request.Name,
            IsDefault = request.IsDefault,
            Dimensions = request.Dimensions,
            UserId = userId,
        };

        await db.MonitoringWindows.AddAsync(window);
        // SaveChangesAsync returns the number of rows written. Zero means the insert did not
        // persist.
        var addResult = await db.SaveChangesAsync();
        if (!(addResult > 0))
        {
            return (null, new InternalError($"Could not create monitoring window {request.Name}"));
        }
        
        // SaveChangesAsync has filled window.Id with the generated key. Reading it back through
        // GetById on a fresh context returns the same shape as other reads, with an empty camera
        // list for a new window.
        return await GetById(window.Id, userId);
    }

    public async Task<ServiceError?> Delete(int id, int userId)
    {
        await using SoltatixDb db = await dbFactory.CreateDbContextAsync();
        
        // The query is tracked, unlike the reads, so that Remove and SaveChangesAsync act on this
        // instance.
        var monitoringWindow = await db.MonitoringWindows.FirstOrDefaultAsync(w => w.Id == id && w.UserId == userId);
        if (monitoringWindow == null)
        {
            return new ResourceNotFoundError($"Monitoring window {id} not found");
        }

        db.MonitoringWindows.Remove(monitoringWindow);
        
        var deleteResult = await db.SaveChangesAsync();
        if (!(deleteResult > 0))
        {
            logger.LogError("Could not delete monitoring window {Id}", id);
            return new InternalError($"Could not delete monitoring window {id}");
        }
        
        return null;
    }

    public async Task<ServiceError?> Update(int id, MonitoringWindowRequestDto request, int userId)
    {
        await using SoltatixDb db = await dbFactory.CreateDbContextAsync();
        
        // Field changes on this tracked entity are detected at SaveChangesAsync. If the request
        // repeats the current values, zero rows are written and an InternalError is returned.
        var monitoringWindow = await db.MonitoringWindows.FirstOrDefaultAsync(w => w.Id == id && w.UserId == userId);
        if (monitoringWindow == null)
        {
            return new ResourceNotFoundError($"Monitoring window {id} not found");
        }

        monitoringWindow.Name = request.Name;
        monitoringWindow.IsDefault = request.IsDefault;
        monitoringWindow.Dimensions =request.Dimensions;
        
        var updateResult = await db.SaveChangesAsync();
        if (!(updateResult > 0))
        {
            logger.LogError("Could not update monitoring window {Id}", id);
            return new InternalError($"Could not update monitoring window {id}");
        }
        
        return null;
    }
    
    public async Task<ServiceError?> AssignCameraToMonitoringWindow(
        List<CameraMonitoringWindowRequestDto> request,
        int userId)
    {
        await using SoltatixDb db = await dbFactory.CreateDbContextAsync();

        // Validate all monitoring windows exist first
        var windowIds = request.Select(r => r.MonitoringWindowId).Distinct().ToArray();
        // The ownership check compares the count of owned windows to the distinct id count. For
        // example, ids [3, 3, 5] reduce to [3, 5], and if window 5 belongs to another user the
        // count is 1, not 2, so nothing is written. An empty request passes this check with 0 ==
        // 0, then saves nothing and gets an InternalError.
        var windowsExist = await db.MonitoringWindows
            .CountAsync(w => windowIds.Contains(w.Id) && w.UserId == userId) == windowIds.Length;
        
        if (!windowsExist)
        {
            return new ResourceNotFoundError("Monitoring window does not exist.");
        }
        
        foreach (var junction in request)
        {
            // This runs one database query per request item. Any found junction is tracked, so
            // setting Position is persisted by the single save below.
            var existing = await db.NmsCameraMonitoringWindows
                .FirstOrDefaultAsync(j => j.NmsCameraId == junction.NmsCameraId 
                                          && j.MonitoringWindowId == junction.MonitoringWindowId);

            if (existing != null)
            {
                // Update existing position
                existing.Position = junction.Position;
            }
            else
            {
                // Add new junction record
                var newJunction = new NmsCameraMonitoringWindow
                {
                    NmsCameraId = junction.NmsCameraId,
                    MonitoringWindowId = junction.MonitoringWindowId,
                    Position = junction.Position,
                };
                await db.NmsCameraMonitoringWindows.AddAsync(newJunction);
            }
        }
        
        // All inserts and position updates are written in one SaveChangesAsync call, so they are
        // persisted together or not at all.
        var result = await db.SaveChangesAsync();
        if (!(result > 0))
        {
            logger.LogError("Could not update monitoring windows");
            return new InternalError("Could not update monitoring windows");
        }

        return null;
    }

    public async Task<ServiceError?> UnassignCameraFromMonitoringWindow(int windowId, int cameraId, int userId)
    {
        await using SoltatixDb db = await dbFactory.CreateDbContextAsync();
        
        // Ownership is enforced through the junction's MonitoringWindow.UserId. If nothing
        // matches, the list is empty and the save writes zero rows, so the caller gets an
        // InternalError rather than a not-found error.
        var junctions = await db.NmsCameraMonitoringWindows
            .Include(j => j.MonitoringWindow)
            .Where(j => j.NmsCameraId == cameraId 
                        && j.MonitoringWindowId == windowId
                        && j.MonitoringWindow.UserId == userId)
            .ToListAsync();
        
        db.NmsCameraMonitoringWindows.RemoveRange(junctions);
        
        var result = await db.SaveChangesAsync();
        if (!(result > 0))
        {
            logger.LogError("Could not update monitoring windows");
            return new InternalError("Could not update monitoring windows");
        }

        return null;
    }
}
