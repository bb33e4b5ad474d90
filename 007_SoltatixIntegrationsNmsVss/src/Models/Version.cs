/*
 * Version numbers that ParseValue builds for ServerVersion payloads.
 */
namespace Soltatix.Integrations.NmsVss.Models;

internal class Version
{
    public int Build { get; init; }
    public int Major { get; init; }
    public short MajorRevision { get; init; }
    public int Minor { get; init; }
    public short MinorRevision { get; init; }
    public int Revision { get; init; }

    /// <summary>
    /// Prints only Major.Minor.Build, e.g. 5.2.130; the revision fields are left out.
    /// </summary>
    public override string ToString() => $"{Major}.{Minor}.{Build}";
}
