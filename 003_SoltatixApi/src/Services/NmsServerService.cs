/*
 * Stores NMS server records and keeps each server's camera list in step with what the live server
 * reports. Every method opens its own short-lived DbContext from the factory, so no tracked
 * entities are shared between calls. Read paths use no-tracking queries and map entities to
 * response DTOs. Failures come back as a ServiceError in the returned tuple instead of as
 * exceptions, and a null error means success. SyncServer connects through a client built from the
 * stored credentials, creates or updates one camera per distinct main stream path, then rereads
 * the server together with its cameras.
 */
using System.Collections.Concurrent;
using Microsoft.EntityFrameworkCore;
using Soltatix.Api.Db;
using Soltatix.Api.Extensions;
using Soltatix.Api.ServiceErrors;
using Soltatix.ApiProtocol.NmsServer;
using Soltatix.Integrations.NmsVss.Services.Client;
using Soltatix.Integrations.NmsVss.Settings;
using Soltatix.Models.Entities;
using Soltatix.Utils.Attributes.DiService;

namespace Soltatix.Api.Services;

[Scoped]
public class NmsServerService
{
    private readonly NmsClientFactory _nmsClientFactory;
    private readonly IDbContextFactory<SoltatixDb> _dbFactory;
    private readonly ILogger<NmsServerService> _logger;

    public NmsServerService(NmsClientFactory nmsClientFactory, IDbContextFactory<SoltatixDb> dbFactory,
        ILogger<NmsServerService> logger)
    {
        _nmsClientFactory = nmsClientFactory;
        _dbFactory = dbFactory;
        _logger = logger;
    }

    /// <summary>
    /// Cameras are included so the DTO can carry them; with no servers stored the result is an
    /// empty list.
    /// </summary>
    public async Task<List<NmsServerResponseDto>> GetAll()
    {
        await using var db = await _dbFactory.CreateDbContextAsync();
        var servers = await db.NmsServers
            .AsNoTracking()
            .Include(s => s.Cameras)
            .ToListAsync();
        
        return servers.Select(s => s.ToResponseDto()).ToList();
    }

    /// <summary>
    /// Exactly one of the two tuple items is non-null: either the mapped server or a not-found
    /// error.
    /// </summary>
    public async Task<(NmsServerResponseDto? server, ServiceError? error)> GetById(int id)
    {
        await using var db = await _dbFactory.CreateDbContextAsync();
        var server = await db.NmsServers
            .AsNoTracking()
            .Include(s => s.Cameras)
            .FirstOrDefaultAsync(s => s.Id == id);
        
        return server == null ? 
            (null, new ResourceNotFoundError($"NMS server with id {id} was not found.")) : 
            (server.ToResponseDto(), null);
    }

    public async Task<(NmsServerResponseDto? server, ServiceError? error)> Create(NmsServerRequestDto request)
    {
        await using var db = await _dbFactory.CreateDbContextAsync();
        // Validation has to pass before the null-forgiving copies of Ip, Username and Password
        // below.
        if (!request.IsValid())
        {
            return (null, new UnprocessableModelError("Model is invalid."));
        }

        var nmsServer = new NmsServer
        {
            Ip = request.Ip!,
            Port = request.Port,
            Username = request.Username!,
            Password = request.Password!,
            RtspPort = request.RtspPort,
            BranchId = request.BranchId
        };

        await db.NmsServers.AddAsync(nmsServer);
        // SaveChangesAsync returns the number of affected rows, so zero is treated as a failed
        // insert.
        var saved = await db.SaveChangesAsync() > 0;

        if (!saved)
        {
            _logger.LogError("Could not create NMS server with id {Username}@{Ip}:{Port}.", request.Username,
                request.Ip, request.Port);
            return (null, new InternalError("Could not save NMS server."));
        }

        _logger.LogInformation("Created a new Nms server at {Username}@{Ip}:{Port}",  request.Username, request.Ip, request.Port);
        return (nmsServer.ToResponseDto(), null);
    }

    public async Task<(NmsServerResponseDto? server, ServiceError? error)> SyncServer(int serverId)
    {
        await using var db = await _dbFactory.CreateDbContextAsync();
        // Read untracked because the entity only supplies connection settings for the client.
        var nms = await db.NmsServers
            .AsNoTracking()
            .FirstOrDefaultAsync(s => s.Id == serverId);

        if (nms == null)
        {
            return (null, new ResourceNotFoundError($"Could not find the server with id {serverId}"));
        }

        var newNmsClient = _nmsClientFactory.CreateClient(settings: new NMSServerSettings
        {
            Ip = nms.Ip,
            Port = nms.Port,
            Username = nms.Username,
            Password = nms.Password
        });
        // The finally block disposes the client on every path, including the early return and any
        // exception thrown by the client, which still propagates to the caller.
        try
        {
            var version = await newNmsClient.GetVersionAsync();
            // An empty version string counts as an unreachable server, and nothing is written.
            if (string.IsNullOrEmpty(version))
            {
                return (null, new InternalError($"Could not connect to NMS {nms.Id}"));
            }

            var serverStreams = await newNmsClient.GetDevicesList();
            // Devices with a null PathMain all land in one group with a null key, so they become a
            // single camera whose identifier is "nms:".
            var nmsDeviceGroups = serverStreams.GroupBy(d => d.PathMain);

            foreach (var nmsDeviceGroup in nmsDeviceGroups)
            {
                // Ideally there should only be 1 item in this enumerable,
                // since each NMS device should only have 1 main path url,
                // but there comes a time when the Nms server is configured incorrectly, 
                // and multiple devices have the same path.
                var deviceCount = nmsDeviceGroup.Count();
                if (deviceCount == 0)
                {
                    _logger.LogWarning("{DeviceUniqueId} has {DeviceCount}. Investigate.", nmsDeviceGroup.FirstOrDefault()?.DeviceName, deviceCount);
                    continue;
                }
                
                var ownerDeviceId = nmsDeviceGroup.Key;
                // For example, main path "/live/1" gives "nms:/live/1". The lookup also filters by
                // serverId, so the same path on two servers yields two separate cameras.
                var identifier = $"nms:{ownerDeviceId}";
                // Only the first device of a group supplies the name and paths. The others matter
                // only through the last one's NMSId in the fallback name.
                var device = nmsDeviceGroup.First();
                // This query is tracked, so the path assignments further down are picked up by the
                // following SaveChangesAsync.
                var camera = await
                    db.NmsCameras.FirstOrDefaultAsync(c => c.UniqueIdentifier == identifier && c.NmsServerId == serverId);
                if (camera == null)
                {
                    // For a group on path "p1" holding devices with NMSIds 3 and 7, this gives
                    // "p1/3-7 (p1)". A single device with NMSId 3 gives "p1/3-3 (p1)".
                    var fallbackName = $"{ownerDeviceId}/{device.NMSId}-{nmsDeviceGroup.Last().NMSId} ({device.PathMain})";
                    
                    camera = new NmsCamera
                    {
                        Name = device.Description ?? fallbackName,
                        UniqueIdentifier = identifier,
                        NmsMainStreamPath = device.PathMain ?? "[not available]",
                        NmsSubStreamPath = device.PathDivision ?? "[not available]",
                        NmsServerId = serverId
                    };

                    await db.NmsCameras.AddAsync(camera);
                    // A failed insert is only logged, and the loop still goes on to the update
                    // below and to later groups.
                    var createSaved = await db.SaveChangesAsync() > 0;
                    if (!createSaved)
                    {
                        _logger.LogError("Could not save camera {FallbackName}", fallbackName);
                    }
                }

                // This runs for new and existing cameras alike. A new camera without paths
                // therefore ends up with "N/A" in place of the "[not available]" set above.
                camera.NmsMainStreamPath = device.PathMain ?? "N/A";
                camera.NmsSubStreamPath = device.PathDivision ?? "N/A";
                // Saved once per group; unchanged paths produce no update, and the result is not
                // checked.
                await db.SaveChangesAsync();
            }
            
            // The fresh read returns the cameras just added. FirstAsync throws if the server row
            // disappeared during the sync.
            var nmsWithCameras = await db.NmsServers
                .AsNoTracking()
                .Include(s => s.Cameras)
                .FirstAsync(s => s.Id == serverId);
            
            return (nmsWithCameras.ToResponseDto(), null);
        }
        finally
        {
            newNmsClient?.Dispose();
        }
    }

    public async Task<ServiceError?> Delete(int id)
    {
        await using var db = await _dbFactory.CreateDbContextAsync();
        // Tracked so that Remove can mark this instance for deletion.
        var nmsServer = await db.NmsServers.FirstOrDefaultAsync(s => s.Id == id);
        if (nmsServer == null)
        {
            return new ResourceNotFoundError($"NMS server with id {id} was not found.");
        }

        db.NmsServers.Remove(nmsServer);
        // Zero affected rows is reported as an internal error.
        var saved = await db.SaveChangesAsync() > 0;
        if (!saved)
        {
            _logger.LogError("Could not delete NMS server with id {Id}", id);
            return new InternalError($"Could not delete NMS server {id}.");
        }

        // A null error means the row was deleted.
        return null;
    }

    public async Task<(NmsServerResponseDto? server, ServiceError? error)> Update(int id, NmsServerRequestDto request)
    {
        await using var db = await _dbFactory.CreateDbContextAsync();
        // Checked as in Create, before the null-forgiving assignments below.
        if (!request.IsValid())
        {
            return (null, new UnprocessableModelError("Model is invalid."));
        }

        // Tracked so the ChangeTracker sees the property assignments below.
        var nmsServer = await db.NmsServers.FirstOrDefaultAsync(s => s.Id == id);
        if (nmsServer == null)
        {
            return (null, new ResourceNotFoundError($"NMS server with id {id} was not found"));
        }

        nmsServer.Ip = request.Ip!;
        nmsServer.Port = request.Port;
        nmsServer.Username = request.Username!;
        nmsServer.Password = request.Password!;
        nmsServer.RtspPort = request.RtspPort;
        nmsServer.BranchId = request.BranchId;

        // Values equal to the stored ones change no row, which is no failure.
        var saved = !db.ChangeTracker.HasChanges() || await db.SaveChangesAsync() > 0;
        if (!saved)
        {
            _logger.LogError("Could not update NMS server with id {Id}", id);
            return (null, new InternalError($"Could not update NMS server {id}."));
        }

        // Rereads through GetById in a separate context so the result includes the cameras. It
        // yields not-found if the row is deleted between the save and the read.
        return await GetById(id);
    }
}
