/*
 * User account with a password hash, a creation time, permissions and monitoring windows; the
 * username is the label.
 */
using Soltatix.Models.Interfaces;

namespace Soltatix.Models.Entities;

public class User : EntityBase, ILabelledEntity
{
    public required string Username { get; set; }
    public required string PasswordHash { get; set; }
    public DateTime CreatedTimestamp { get; set; }
    public ICollection<Permission> Permissions { get; set; } = new List<Permission>();
    public ICollection<MonitoringWindow> MonitoringWindows { get; set; } = new List<MonitoringWindow>();

    public string Label => Username;
}
