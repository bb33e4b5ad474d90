/*
 * Log entry carried in TransportLog for Event payloads. Almost every field is nullable, and a
 * missing field stays null.
 */
namespace Soltatix.Integrations.NmsVss.Models;

internal class CurrentLog
{
    public int? Id { get; init; }
    public DateTime? Date { get; init; }
    public string? Name { get; init; }
    public string? Address { get; init; }
    public int? DevId { get; init; }
    public string? DeviceName { get; init; }
    public int? ChannelId { get; init; }
    public string? ChannelName { get; init; }
    public string? UserName { get; init; }
    public string? SPriority { get; init; }
    /// <summary>
    /// Not nullable, so a missing value leaves it at 0, which is not a Priority member (the lowest
    /// is Null = 10).
    /// </summary>
    public Priority Priority { get; init; }
    public string? ChanelNb { get; init; }
    public string? Confirmed { get; init; }
    public string? ConfirmedBy { get; init; }
    public string? ConfirmedNote { get; init; }
    public string? ConfirmedDate { get; init; }
    public LogType? Type { get; init; }
    public int? BackgroundColor { get; init; }
    public string? Recording { get; init; }
    public LogCategory? Category { get; init; }
}
