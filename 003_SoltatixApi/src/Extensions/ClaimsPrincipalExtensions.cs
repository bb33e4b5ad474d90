using System.Security.Claims;

namespace Soltatix.Api.Extensions;

public static class ClaimsPrincipalExtensions
{
    /// <summary>
    /// The id of the signed-in user from the token, or -1 when the caller carries none.
    /// </summary>
    public static int GetUserId(this ClaimsPrincipal principal)
    {
        return int.TryParse(principal.FindFirstValue(ClaimTypes.NameIdentifier), out var userId) ? userId : -1;
    }
}
