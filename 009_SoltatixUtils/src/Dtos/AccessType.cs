namespace Soltatix.Utils.Dtos;

/// <summary>
/// None is the default value (0) for an unset AccessType.
/// </summary>
public enum AccessType
{
    None,
    Read,
    Write
}
