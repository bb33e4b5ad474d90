/*
 * Holds a license's terms and builds the string that gets signed. CustomerInfo is left out of that
 * string, so changing it does not affect the signature.
 */
using System;

namespace Soltatix.Licensing.Common.Models;

public sealed class LicenseDetails
{
    public required LicenseVersion Version { get; init; }
    public required string ShortCode { get; init; }
    public required CustomerInfo CustomerInfo { get; set; }
    public required int MaxServerCount { get; init; }
    public required bool AttendanceEnabled { get; set; }
    public required DateTime ExpiresAt { get; init; }
    public required DateTime CreatedAt { get; init; }
    
    public override string ToString()
    {
        // The "s" format drops fractional seconds and the time zone kind, so times that differ
        // only in these produce the same string.
        return $"{Version}~{ShortCode}~{MaxServerCount}~{AttendanceEnabled}~{ExpiresAt:s}~{CreatedAt:s}";
    }
}
