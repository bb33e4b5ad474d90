/*
 * Identifies what a stored file belongs to as a kind plus an owner id. The text form
 * "Kind.OwnerId" is written by ToString and read back by Parse, and equality compares both parts
 * by value.
 */
namespace Soltatix.Models.Dtos;

/// <summary>
/// What a stored file belongs to, as a kind and the id of its owner, e.g. "EmployeePhoto.42".
/// </summary>
public class FilePurpose : IEquatable<FilePurpose>
{
    public string Kind { get; }
    public int OwnerId { get; }

    private FilePurpose(string kind, int ownerId)
    {
        Kind = kind;
        OwnerId = ownerId;
    }

    public static FilePurpose EmployeePhoto(int employeeId) => new(nameof(EmployeePhoto), employeeId);

    public static FilePurpose Parse(string purposeStr)
    {
        // The last dot splits the text, so "A.B.7" gives kind "A.B" and owner 7; "7", ".7" and
        // "X.y" throw FormatException.
        var dotIndex = purposeStr.LastIndexOf('.');
        if (dotIndex <= 0 || !int.TryParse(purposeStr[(dotIndex + 1)..], out var ownerId))
        {
            throw new FormatException("Invalid format provided for file purpose: " + purposeStr);
        }

        return new FilePurpose(purposeStr[..dotIndex], ownerId);
    }

    public override string ToString() => $"{Kind}.{OwnerId}";

    public FilePurpose Copy() => new(Kind, OwnerId);

    /// <summary>
    /// Two nulls are equal; a null and a non-null value are not.
    /// </summary>
    public static bool operator ==(FilePurpose? p1, FilePurpose? p2) => p1 is null ? p2 is null : p1.Equals(p2);

    public static bool operator !=(FilePurpose? p1, FilePurpose? p2) => !(p1 == p2);

    public bool Equals(FilePurpose? other) => other is not null && Kind == other.Kind && OwnerId == other.OwnerId;

    public override bool Equals(object? obj) => obj is FilePurpose other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Kind, OwnerId);
}
