/*
 * Carries only its Error text, handed unchanged to the ServiceError base record.
 */
namespace Soltatix.Api.ServiceErrors;

public record ResourceNotFoundError(string Error) : ServiceError(Error);
