/*
 * Log categories numbered in steps of 100, held by CurrentLog.Category.
 */
namespace Soltatix.Integrations.NmsVss.Models;

internal enum LogCategory
{
    ApplicationLogs = 100,
    DeviceLogs = 200,
    ExceptionLogs = 300,
    StartScreen = 400,
    StopScreen = 500
}
