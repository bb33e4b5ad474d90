/*
 * Exposes the Api/Auth endpoints: an anonymous login that hands the request body to AuthService,
 * and an authorized "Me" lookup that reads the caller's id from the claims principal and loads
 * that user through UsersService. Both methods turn service results into typed HTTP results.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Soltatix.Api.Services;
using Soltatix.ApiProtocol.Auth;
using Microsoft.AspNetCore.Http.HttpResults;
using Soltatix.Api.ServiceErrors;
using Soltatix.Api.Extensions;
using Soltatix.ApiProtocol.UserDtos;

namespace Soltatix.Api.Controllers;

[ApiController]
[Route("Api/[controller]")]
public class AuthController : ControllerBase
{
    private readonly AuthService authService;
    private readonly UsersService usersService;

    public AuthController(AuthService authService, UsersService usersService)
    {
        this.authService = authService;
        this.usersService = usersService;
    }

    [AllowAnonymous]
    [HttpPost("Login")]
    public async Task<Results<Ok<LoginResponseDto>, UnauthorizedHttpResult>> Login([FromBody] LoginRequestDto request)
    {
        var result = await authService.Login(request);

        // A not-found error from the service is reported as 401 rather than 404.
        if (result.Error is ResourceNotFoundError notFound)
            return TypedResults.Unauthorized();

        return TypedResults.Ok(result.Dto);
    }

    [Authorize]
    [HttpGet("Me")]
    public async Task<Results<Ok<UserResponseDto>, BadRequest<string>, UnauthorizedHttpResult>> GetMe()
    {
        var userId = User.GetUserId();

        // A value of -1 is treated as having no usable user id, so the caller gets 401.
        if (userId == -1)
            return TypedResults.Unauthorized();

        var result = await usersService.GetUserAsync(userId);

        // Any service error becomes a 400 carrying the error's text.
        if (result.Error is not null)
            return TypedResults.BadRequest(result.Error.Error);

        return TypedResults.Ok(result.Dto);
    }
}
