/*
 * Picture size presets held by PictureRequest.Size; Unknown is zero.
 */
namespace Soltatix.Integrations.NmsVss.Models;

internal enum ImageSize
{
    Unknown = 0,
    D1 = 1,
    VGA = 2,
    QVGA = 3,
    CIF4 = 4,
    CIF2 = 5,
    CIF = 6,
    QCIF = 7
}
