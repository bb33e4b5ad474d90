/*
 * Message direction; Null comes first, so it is the default value.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public enum CommandType
{
    Null,
    Question,
    Answer
}
