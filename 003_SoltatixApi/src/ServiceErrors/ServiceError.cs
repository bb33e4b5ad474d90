namespace Soltatix.Api.ServiceErrors;

/// <summary>
/// Base of every error a service returns; Error is the message shown to the caller.
/// </summary>
public abstract record ServiceError(string Error);
