/*
 * Credentials sent to sign in; both default to empty strings.
 */
namespace Soltatix.ApiProtocol.Auth;

public class LoginRequestDto
{
    public string Username { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    public LoginRequestDto(string username,
                           string password)
    {
        Username = username;
        Password = password;
    }
}
