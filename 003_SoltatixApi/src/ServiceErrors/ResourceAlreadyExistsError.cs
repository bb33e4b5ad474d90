/*
 * A distinct ServiceError record; record value equality also compares the runtime type.
 */
namespace Soltatix.Api.ServiceErrors;

public record ResourceAlreadyExistsError(string Error) : ServiceError(Error);
