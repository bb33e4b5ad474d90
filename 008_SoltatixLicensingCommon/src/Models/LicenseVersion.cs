/*
 * Version tag that is written first in the signed string by name, for example "V1".
 */
namespace Soltatix.Licensing.Common.Models;

public enum LicenseVersion
{
    None = 0,
    V1 = 1
}
