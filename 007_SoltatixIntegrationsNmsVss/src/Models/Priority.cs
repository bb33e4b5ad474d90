/*
 * Log priorities in hundreds, with Null at 10; zero is not a member.
 */
namespace Soltatix.Integrations.NmsVss.Models;

internal enum Priority
{
    Null = 10,
    Low = 200,
    Medium = 300,
    High = 400
}
