namespace Soltatix.Models.Interfaces;

/// <summary>
/// An entity with a readable label, shown beside its permission keys.
/// </summary>
public interface ILabelledEntity
{
    string Label { get; }
}
