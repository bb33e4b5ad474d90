/*
 * Format of a stored file; Unknown is the default value.
 */
namespace Soltatix.Models.Dtos;

public enum SoltatixFileFormat
{
    Unknown,
    Image
}
