/*
 * Signals a rejected login, so callers can catch it apart from other failures.
 */
namespace Soltatix.Integrations.NmsVss.Services.Client;

public sealed class NmsLoginException : Exception
{
    public NmsLoginException(string message) : base(message)
    {
    }
}
