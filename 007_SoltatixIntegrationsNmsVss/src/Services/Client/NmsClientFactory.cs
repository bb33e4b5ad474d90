/*
 * Builds a new NMS client for each settings object and hands it the shared logger factory; the
 * factory keeps no reference to the clients it creates and does not dispose them.
 */
using Microsoft.Extensions.Logging;
using Soltatix.Integrations.NmsVss.Settings;
using Soltatix.Utils.Attributes.DiService;

namespace Soltatix.Integrations.NmsVss.Services.Client;

/// <summary>
/// Controls <see cref="NmsClient"/> creation and lifecycle.
/// </summary>
[Singleton]
public sealed class NmsClientFactory
{
    private readonly ILoggerFactory _loggerFactory;

    public NmsClientFactory(ILoggerFactory loggerFactory)
    {
        _loggerFactory = loggerFactory;
    }

    public INmsClient CreateClient(NMSServerSettings settings) => new NmsClient(_loggerFactory, settings);
}
