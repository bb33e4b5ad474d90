/*
 * Defines the Entity Framework Core context with one table set per entity. Its model setup stores
 * two owned rectangle types as JSON columns and maps the PermissionKey and FilePurpose value
 * objects to string columns. It also seeds a "sysadmin" user together with read and write
 * permissions for each managed entity type.
 */
using Microsoft.EntityFrameworkCore;
using Soltatix.Models.Entities;

namespace Soltatix.Api.Db;

using Soltatix.Models.Dtos;
using Soltatix.Utils.Dtos;
using Soltatix.Utils.Helpers;

public class SoltatixDb : DbContext
{
    public SoltatixDb(DbContextOptions<SoltatixDb> options)
        : base(options)
    {
    }

    public DbSet<Branch> Branches { get; set; }
    public DbSet<Department> Departments { get; set; }
    public DbSet<Employee> Employees { get; set; }
    public DbSet<KnownPerson> KnownPeople { get; set; }
    public DbSet<NmsServer> NmsServers { get; set; }
    public DbSet<NmsCamera> NmsCameras { get; set; }
    public DbSet<Permission> Permissions { get; set; }
    public DbSet<User> Users { get; set; }
    public DbSet<MonitoringWindow> MonitoringWindows { get; set; }
    public DbSet<NmsCameraMonitoringWindow> NmsCameraMonitoringWindows { get; set; }
    public DbSet<SoltatixFile> SoltatixFiles { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // The owned Dimensions object is serialized into a JSON column of the MonitoringWindow
        // table rather than a separate table.
        modelBuilder.Entity<MonitoringWindow>()
            .OwnsOne(mw => mw.Dimensions, x => x.ToJson());

        modelBuilder.Entity<NmsCamera>()
            .OwnsOne(c => c.AiAnalysisRectangle, x => x.ToJson());

        // Configure PermissionKey as a value object converted to string column
        modelBuilder.Entity<Permission>()
            .Property(p => p.Key)
            .HasConversion(
                v => v.ToString(),
                strKey => PermissionKey.Parse(strKey),
                new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<PermissionKey>(
                    (key1, key2) => key1 != null && key1.Equals(key2),
                    key => key.GetHashCode(),
                    key => key.Copy()
                )
            );

        // The purpose is saved as its string form and parsed back when read. The comparer relies
        // on Equals and GetHashCode, and snapshots a Copy, so change tracking can detect edits to
        // the value object.
        modelBuilder.Entity<SoltatixFile>()
            .Property(f => f.Purpose)
            .HasConversion(
                v => v.ToString(),
                strPurpose => FilePurpose.Parse(strPurpose),
                new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<FilePurpose>(
                    (key1, key2) => key1 != null && key1.Equals(key2),
                    key => key.GetHashCode(),
                    key => key.Copy()
                )
            );

        // The seed user has the fixed Id 1, which the seeded permissions below refer to.
        modelBuilder.Entity<User>().HasData(
            new User
            {
                Id = 1,
                Username = "sysadmin",
                PasswordHash = CryptoHelpers.CreatePasswordHash("sysadmin"),
                CreatedTimestamp = DateTime.MinValue
            });

        // Each pair yields two rows: a Read permission with the odd id and a Write permission with
        // the next id. For example, (3, "NmsCamera") gives 3 for "NmsCamera.*.Read" and 4 for
        // "NmsCamera.*.Write". The seven pairs therefore fill ids 1 to 14 without overlap, all
        // owned by user 1.
        modelBuilder.Entity<Permission>().HasData(
            new[] { (1, "User"), (3, "NmsCamera"), (5, "NmsServer"), (7, "Branch"), (9,"Department"), (11, "Employee"), (13, "MonitoringWindow") }
                .SelectMany(e =>
                    new[]
                    {
                        new Permission
                        {
                            Id = e.Item1,
                            Key = PermissionKey.Parse($"{e.Item2}.*.Read"),
                            UserId = 1
                        },
                        new Permission
                        {
                            Id = e.Item1  + 1,
                            Key = PermissionKey.Parse($"{e.Item2}.*.Write"),
                            UserId = 1
                        }
                    }
                )
        );
    }
}
