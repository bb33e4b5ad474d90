/*
 * Address and credentials for an NMS server; the defaults point at the local machine on port 555
 * as root.
 */
namespace Soltatix.Integrations.NmsVss.Settings;

#pragma warning disable
public class NMSServerSettings
{
    public const string SectionName = "NMSServerSettings";

    public string Ip { get; set; } = "127.0.0.1";

    public int Port { get; set; } = 555;

    public string Username { get; set; } = "root";

    public string Password { get; set; } = string.Empty;
}
