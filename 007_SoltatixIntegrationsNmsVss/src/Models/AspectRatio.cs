/*
 * Aspect ratio codes held by StreamDescribe.VideoAspectRatio; WxH is zero.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public enum AspectRatio
{
    WxH = 0, 
    AR4x3 = 1, 
    AR16x9 = 2
}
