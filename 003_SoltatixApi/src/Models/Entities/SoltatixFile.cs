using Soltatix.Models.Dtos;

namespace Soltatix.Models.Entities;

/// <summary>
/// A stored file: its key in storage, what it is for and its format.
/// </summary>
public class SoltatixFile : EntityBase
{
    public required string Key { get; set; }
    public required FilePurpose Purpose { get; set; }
    public SoltatixFileFormat Format { get; set; }
    public DateTime CreatedAt { get; set; }
    public bool IsDeleted { get; set; }
}
