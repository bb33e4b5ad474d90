/*
 * Wraps a License for table display, adding remaining-days text and an attendance flag.
 */
using Soltatix.Licensing.Common.Models;

namespace Soltatix.App.Models;

public record class LicenseTableDto(License License) : License(License)
{
    /// <summary>
    /// TimeSpan.Days truncates, so 2.9 days left shows "2 days"; expired licenses show negative
    /// days.
    /// </summary>
    public string RemainingDays => $"{(License.Details.ExpiresAt - DateTime.UtcNow).Days} days";

    public bool AttendanceEnabled => License.Details.AttendanceEnabled;
}
