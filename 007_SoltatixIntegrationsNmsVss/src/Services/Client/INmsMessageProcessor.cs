/*
 * Handler contract that receives a Command, registered per parameter through
 * INmsClient.RegisterHandler.
 */
using Soltatix.Integrations.NmsVss.Models;

namespace Soltatix.Integrations.NmsVss.Services.Client;

public interface INmsMessageProcessor
{
    public ValueTask Handle(Command command);
}
