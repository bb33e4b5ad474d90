/*
 * Builds the exceptions the client raises for a rejected login, a reply value of the wrong type,
 * an undecodable message, use after disposal and a second handler for one command type. These
 * methods only create the exception, so the caller must throw the returned object itself.
 */
using Soltatix.Integrations.NmsVss.Models;
using System.Runtime.Serialization;

namespace Soltatix.Integrations.NmsVss.Services.Client;

internal static class NmsClientThrowHelper
{
    public static Exception InvalidCredentials()
        => new NmsLoginException("Invalid credentials provided to NMS");

    public static Exception InvalidParameterValueCast(Type type)
        => new InvalidCastException("Unable to cast ParameterValue into " + type.Name);

    public static Exception DeserializationFailure()
        => new SerializationException("Unable to deserialize NMS message");

    public static Exception ClientDisposed()
        => new ObjectDisposedException("NMS client has been disposed");

    public static Exception AlreadyRegisteredCommandHandler(CommandParameter parameter)
        => new Exception($"There is already a registered handler for {parameter} commands");
}
