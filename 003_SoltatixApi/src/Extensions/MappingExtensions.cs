/*
 * Converts database entities into API response DTOs through extension methods that copy fields one
 * to one and recurse into related entities. Nested mappings call each other: a branch maps its
 * servers, which map their cameras, and monitoring windows map their camera placements. Every
 * navigation collection and reference read here must be non-null, or the LINQ calls and member
 * accesses throw.
 */
using Soltatix.ApiProtocol.Branch;
using Soltatix.ApiProtocol.Department;
using Soltatix.ApiProtocol.Employee;
using Soltatix.ApiProtocol.MonitoringWindow;
using Soltatix.ApiProtocol.NmsCamera;
using Soltatix.ApiProtocol.NmsServer;
using Soltatix.ApiProtocol.UserDtos;
using Soltatix.Models.Entities;

namespace Soltatix.Api.Extensions;

public static class MappingExtensions
{
    public static UserResponseDto ToResponseDto(this User u)
    {
        return new UserResponseDto(
            Id: u.Id,
            Username: u.Username,
            CreatedTimestamp: u.CreatedTimestamp,
            Permissions: u.Permissions.Select(ToResponseDto).ToList()
        );
    }

    public static ApiProtocol.Permission.PermissionDto ToResponseDto(this Permission p)
    {
        return new ApiProtocol.Permission.PermissionDto(
            Id: p.Id,
            UserId: p.UserId,
            Key: p.Key.ToString()
        );
    }
    
    public static NmsServerResponseDto ToResponseDto(this NmsServer ns)
    {
        return new NmsServerResponseDto
        {
            Id = ns.Id,
            Ip = ns.Ip,
            Port = ns.Port,
            RtspPort = ns.RtspPort,
            Username = ns.Username,
            Password = ns.Password,
            BranchId = ns.BranchId,
            Cameras = ns.Cameras.Select(nc => nc.ToResponseDto()).ToList(),
        };
    }
    
    public static NmsCameraResponseDto ToResponseDto(this NmsCamera nc)
    {
        return new NmsCameraResponseDto
        {
            Id = nc.Id,
            Name = nc.Name,
            NmsMainStreamPath = nc.NmsMainStreamPath,
            NmsSubStreamPath = nc.NmsSubStreamPath,
            AccessControlEnabled = nc.AccessControlEnabled,
            AlertingEnabled = nc.AlertingEnabled,
            AbandonedObjectEnabled = nc.AbandonedObjectEnabled,
            AiConfidenceThreshold = nc.AiConfidenceThreshold,
            AiAnalysisRectangle = nc.AiAnalysisRectangle,
            NmsServerId = nc.NmsServerId,
        };
    }
    
    public static NmsCameraMonitoringWindowResponseDto ToResponseDto(this NmsCameraMonitoringWindow nc)
    {
        return new NmsCameraMonitoringWindowResponseDto
        {
            Id = nc.Id,
            Position = nc.Position,
            Camera = nc.NmsCamera.ToResponseDto(),
        };
    }
    
    public static BranchResponseDto ToResponseDto(this Branch b)
    {
        return new BranchResponseDto
        {
            Id = b.Id,
            Name = b.Name,
            NmsServers = b.NmsServers.Select(ns => ns.ToResponseDto()).ToList(),
            Employees = b.Employees.Select(e => e.ToResponseDto(new List<EmployeePhotoResponseDto>())).ToList(),
        };
    }
    
    /// <summary>
    /// The caller supplies already mapped photos, and the list is stored as given rather than
    /// copied.
    /// </summary>
    public static EmployeeResponseDto ToResponseDto(this Employee e, List<EmployeePhotoResponseDto> photos)
    {
        return new EmployeeResponseDto
        {
            Id = e.Id,
            FullName = e.FullName,
            BranchId = e.BranchId,
            DepartmentId = e.DepartmentId,
            Photos = photos,
        };
    }
    
    public static DepartmentResponseDto ToResponseDto(this Department d)
    {
        return new DepartmentResponseDto
        {
            Id = d.Id,
            Name = d.Name,
        };
    }
    
    public static MonitoringWindowResponseDto ToResponseDto(this MonitoringWindow mw)
    {
        return new MonitoringWindowResponseDto
        {
            Id = mw.Id,
            Name = mw.Name,
            Dimensions = mw.Dimensions,
            IsDefault = mw.IsDefault,
            Cameras = mw.Cameras.Select(cw => new NmsCameraMonitoringWindowResponseDto
            {
                Id = cw.Id,
                Position = cw.Position,
                Camera = cw.NmsCamera.ToResponseDto(),
            }).ToList(),
        };
    }
}
