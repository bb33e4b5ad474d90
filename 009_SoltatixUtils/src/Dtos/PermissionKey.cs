/*
 * Models a permission as a resource type name, an optional resource id and an access type, where a
 * missing id is a wildcard covering every resource of that type. Keys come from a generic type
 * argument, whose short type name becomes the resource name, or from text in the form
 * "Name.Id.Access". ToString writes that same text back. Equality and hashing compare all four
 * properties, so equal keys can serve as dictionary or set keys.
 */
using System.Diagnostics.CodeAnalysis;


namespace Soltatix.Utils.Dtos;


public class PermissionKey : IEquatable<PermissionKey> {
    public string ResourceName { get; }
    public int? ResourceId { get; }
    public bool IsWildcard { get; }
    public AccessType AccessType { get; }

    private PermissionKey(string resourceName, int? resourceId, AccessType accessType) {
        ResourceName = resourceName;
        ResourceId = resourceId;
        // IsWildcard follows from the id alone, so no key has both an id and the wildcard flag.
        IsWildcard = !resourceId.HasValue;
        AccessType = accessType;
    }

    public static PermissionKey For<TResourceType>(int id, AccessType accessType) {
        string resourceName = typeof(TResourceType).Name;
        return new PermissionKey(resourceName, id, accessType);
    }

    public static PermissionKey ForAll<TResourceType>(AccessType accessType) {
        string resourceName = typeof(TResourceType).Name;
        return new PermissionKey(resourceName, null, accessType);
    }

    public static bool TryParse(string keyStr, out PermissionKey key) {
        key = null;

        if (string.IsNullOrWhiteSpace(keyStr)) {
            return false;
        }

        var firstDotIndex = keyStr.IndexOf('.');
        var secondDotIndex = keyStr.LastIndexOf('.');

        // Requiring the last dot after the first means at least two dots. Extra dots land in the
        // id segment, so "A.1.2.Read" yields "1.2" and fails the integer parse.
        if (secondDotIndex <= firstDotIndex) {
            return false;
        }

        // The access type is the text after the last dot and is matched case-insensitively, so
        // "Doc.5.read" is accepted.
        if (!Enum.TryParse(keyStr[(secondDotIndex + 1)..], ignoreCase: true, out AccessType accessType)) {
            return false;
        }

        var resourceIdString = keyStr[(firstDotIndex + 1)..secondDotIndex];

        if (string.IsNullOrWhiteSpace(resourceIdString)) {
            return false;
        }

        // "Document.*.Read" yields a wildcard key named "Document". The name is everything before
        // the first dot, so it may be empty.
        if (resourceIdString == "*") {
            key = new PermissionKey(keyStr[..firstDotIndex], null, accessType);
        } else {
            if (int.TryParse(resourceIdString, out int resourceId)) {
                key = new PermissionKey(keyStr[..firstDotIndex], resourceId, accessType);
            } else {
                return false;
            }
        }

        return true;
    }

    public static PermissionKey Parse(string strKey) {
        if (!TryParse(strKey, out var key)) {
            throw new FormatException("Invalid format provided for permission: " + strKey);
        }

        return key;
    }

    /// <summary>
    /// Keeps the name and access type but drops the id, widening a key from one resource to every
    /// resource of its type.
    /// </summary>
    public PermissionKey ToWildcard() {
        return new PermissionKey(ResourceName, null, AccessType);
    }

    public override string ToString() => $"{ResourceName}.{(IsWildcard ? "*" : ResourceId)}.{AccessType}";

    public static bool operator ==(PermissionKey? p1, PermissionKey? p2) {
        if (p1 is null && p2 is null) {
            return true;
        }

        if (ReferenceEquals(p1, p2)) {
            return true;
        }

        if (p1 is null) {
            return false;
        }

        if (p2 is null) {
            return false;
        }

        return p1.Equals(p2);
    }

    public static bool operator !=(PermissionKey? p1, PermissionKey? p2) => !(p1 == p2);

    public bool Equals(PermissionKey? other) {
        if (other is null) {
            return false;
        }

        if (ReferenceEquals(this, other)) {
            return true;
        }

        return ResourceName == other.ResourceName &&
               ResourceId == other.ResourceId &&
               IsWildcard == other.IsWildcard &&
               AccessType == other.AccessType;
    }
    public override bool Equals(object? obj) {
        if (obj is null) {
            return false;
        }

        if (ReferenceEquals(this, obj)) {
            return true;
        }

        // The exact runtime type is compared, so an instance of a derived class never equals a
        // base instance.
        return obj.GetType() == GetType() && Equals((PermissionKey)obj);
    }

    public override int GetHashCode() => HashCode.Combine(ResourceName, ResourceId, IsWildcard, AccessType);

    public PermissionKey Copy() => new(ResourceName, ResourceId, AccessType);
}
