/*
 * Carries a username and password and checks both by yielding one message per failed rule.
 */
namespace Soltatix.ApiProtocol.UserDtos;

public class UserRequestDto
{
    /// <summary>
    /// Starts as an empty string, so Validate can trim it without a null check unless it is set to
    /// null.
    /// </summary>
    public string Username { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    public UserRequestDto(string username,
                          string password)
    {
        Username = username;
        Password = password;
    }

    public UserRequestDto()
    {
    }

    /// <summary>
    /// Runs lazily: nothing is checked until the result is enumerated, and an empty sequence means
    /// both fields passed.
    /// </summary>
    public IEnumerable<string> Validate()
    {
        // Length is measured after trimming and only the space character is rejected, so "ab" and
        // "a b c" both fail while a name with a tab can pass.
        if (Username.Trim().Length < 3 || Username.Contains(' '))
        {
            yield return "Username should be at least 3 chars long and without spaces";
        }
        // "  ab  " trims to two characters and fails, even though it is six long.
        if (Password.Trim().Length < 3)
        {
            yield return "Password should be at least 3 chars long";
        }
    }
}
