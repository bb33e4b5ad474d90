/*
 * Token key and lifetime settings, under the section named TokenSettings.
 */
using System;

namespace Soltatix.Api.AppSettings;

public class TokenSettings : IAppSettings
{
    public string SectionName => "TokenSettings";
    public string Key { get; set; } = string.Empty;
    /// <summary>
    /// The default is 28 days, which is 28 × 24 × 60 = 40320 minutes.
    /// </summary>
    public int ExpirationMinutes { get; set; } = (int)TimeSpan.FromDays(28).TotalMinutes;
}
