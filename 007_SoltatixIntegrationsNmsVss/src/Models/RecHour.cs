/*
 * One hour of recording with a Seconds byte array, nested in RecRange.Hours.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class RecHour
{
    public DateTime Time { get; set; }
    public byte[]? Seconds { get; set; }
}
