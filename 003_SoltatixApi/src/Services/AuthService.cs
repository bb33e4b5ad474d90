/*
 * Signs a user in. Login loads the user by name without tracking and checks the password against
 * the stored hash. On success it issues a JSON web token signed with HMAC-SHA256 from the
 * configured key. The token carries the user id as the name identifier claim and the username as
 * the name claim, and expires the configured number of minutes after issue. Failures come back as
 * a ServiceError in the tuple instead of an exception.
 */
using System.Security.Claims;
using System.Text;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Soltatix.Api.AppSettings;
using Soltatix.Api.Db;
using Soltatix.Api.ServiceErrors;
using Soltatix.ApiProtocol.Auth;
using Soltatix.Utils.Attributes.DiService;
using Soltatix.Utils.Helpers;

namespace Soltatix.Api.Services;

[Scoped]
public class AuthService(IDbContextFactory<SoltatixDb> dbFactory, IOptions<TokenSettings> tokenSettings)
{
    /// <summary>
    /// An unknown user and a wrong password give the same not-found error, so the caller cannot
    /// tell which one failed.
    /// </summary>
    public async Task<(LoginResponseDto? Dto, ServiceError? Error)> Login(LoginRequestDto request)
    {
        await using var db = await dbFactory.CreateDbContextAsync();
        var user = await db.Users.AsNoTracking().FirstOrDefaultAsync(u => u.Username == request.Username);
        if (user is null || !CryptoHelpers.VerifyPasswordHash(request.Password, user.PasswordHash))
        {
            return (null, new ResourceNotFoundError("Invalid username or password"));
        }

        var settings = tokenSettings.Value;
        // The NameIdentifier claim holds the id that GetUserId later parses back from the token.
        var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Subject = new ClaimsIdentity([
                new Claim(ClaimTypes.NameIdentifier, user.Id.ToString()),
                new Claim(ClaimTypes.Name, user.Username)
            ]),
            Expires = DateTime.UtcNow.AddMinutes(settings.ExpirationMinutes),
            SigningCredentials = new SigningCredentials(
                new SymmetricSecurityKey(Encoding.UTF8.GetBytes(settings.Key)), SecurityAlgorithms.HmacSha256)
        });

        return (new LoginResponseDto(token), null);
    }
}
