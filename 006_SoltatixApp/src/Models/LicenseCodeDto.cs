/*
 * Carries a single licence code, which every initializer must set.
 */
using System.Text.Json.Serialization;
using Soltatix.Licensing.Common.Models;

namespace Soltatix.App.Models;

public class LicenseCodeDto
{
    public required string LicenseCode { get; set; }
}
