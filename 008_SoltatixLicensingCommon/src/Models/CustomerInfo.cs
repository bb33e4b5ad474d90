/*
 * Immutable customer record holding a name and contact; equal when both strings match.
 */
namespace Soltatix.Licensing.Common.Models
{
	public sealed record CustomerInfo(string Name, string Contact);
}
