/*
 * Holds a Serilog level switch that starts at Information and is registered as a singleton.
 */
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace Soltatix.App.Services;

public class LogLevelService
{
    public LoggingLevelSwitch LoggingLevelSwitch { get; set; } = new(LogEventLevel.Information);
}
