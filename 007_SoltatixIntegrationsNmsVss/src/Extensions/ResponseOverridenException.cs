/*
 * Exception type with no message or data of its own, built with no arguments.
 */
namespace Soltatix.Integrations.NmsVss.Extensions;

public class ResponseOverridenException : Exception
{
    public ResponseOverridenException()
    {
    }
}
