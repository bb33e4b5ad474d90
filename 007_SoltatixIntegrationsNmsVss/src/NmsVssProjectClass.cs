/*
 * An empty abstract class in the project's root namespace, with no members.
 */
namespace Soltatix.Integrations.NmsVss;

#pragma warning disable

public abstract class NmsVssProjectClass
{
}
