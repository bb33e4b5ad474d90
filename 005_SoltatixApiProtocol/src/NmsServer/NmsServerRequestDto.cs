/*
 * Carries the address, ports, credentials and branch of an NMS server a client submits, with a
 * check for the required fields.
 */
namespace Soltatix.ApiProtocol.NmsServer;

public class NmsServerRequestDto
{
    public required string Ip { get; set; }
    public int Port { get; set; }
    public int RtspPort { get; set; }
    public required string Username { get; set; }
    public required string Password { get; set; }
    public required int BranchId { get; set; }

    public bool IsValid()
    {
        // True only when Ip is not blank, Port lies in 1 to 65535 and Username and Password are
        // non-empty; RtspPort and BranchId are not checked, so Port 0 fails while Port 65535
        // passes.
        return !string.IsNullOrWhiteSpace(Ip) && Port is > 0 and < 65536 && !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password);
    }
}
