namespace Soltatix.Models.Entities;

/// <summary>
/// A person the system knows; nothing reads it beyond its table yet.
/// </summary>
public class KnownPerson : EntityBase
{
}
