/*
 * Stream kinds held by DataPackage.StreamType; Unknown is zero.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public enum StreamType
{
    Unknown = 0,
    Audio = 1,
    Video = 2,
    Events = 3,
    Controls = 4
}
