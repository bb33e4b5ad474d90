namespace Soltatix.Models;

/// <summary>
/// Base of every stored entity: an integer key.
/// </summary>
public abstract class EntityBase
{
    public virtual int Id { get; set; }
}
