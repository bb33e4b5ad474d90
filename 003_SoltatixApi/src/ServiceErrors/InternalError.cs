/*
 * Adds no members; passes the Error message straight to ServiceError's primary constructor.
 */
namespace Soltatix.Api.ServiceErrors;

public record InternalError(string Error) : ServiceError(Error);
