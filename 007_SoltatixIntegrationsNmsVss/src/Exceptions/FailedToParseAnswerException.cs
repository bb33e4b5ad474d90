/*
 * Exception type that only passes its message to the base Exception.
 */
namespace Soltatix.Integrations.NmsVss.Exceptions;

public class FailedToParseAnswerException(string message) : Exception(message);
