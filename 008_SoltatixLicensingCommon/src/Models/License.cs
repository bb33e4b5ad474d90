/*
 * Positional record pairing license details with a signature string, compared by value.
 */
namespace Soltatix.Licensing.Common.Models
{
	public record License(LicenseDetails Details, string Signature);
}
