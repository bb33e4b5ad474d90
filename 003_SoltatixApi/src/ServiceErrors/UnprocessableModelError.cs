/*
 * A ServiceError subtype built from one Error string, passed unchanged to the base.
 */
namespace Soltatix.Api.ServiceErrors;

public record UnprocessableModelError(string Error) : ServiceError(Error);
