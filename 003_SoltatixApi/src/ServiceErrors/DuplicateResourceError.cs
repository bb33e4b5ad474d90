/*
 * A ServiceError record type that only forwards its Error string to the base constructor.
 */
namespace Soltatix.Api.ServiceErrors;

public record DuplicateResourceError(string Error) : ServiceError(Error);
