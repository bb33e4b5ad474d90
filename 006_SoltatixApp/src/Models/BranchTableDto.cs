/*
 * Flat row model for a branch table. FromResponse copies only the id and name from the API
 * response.
 */
using Soltatix.ApiProtocol.Branch;

namespace Soltatix.App.Models;

public class BranchTableDto
{
    public int Id { get; set; }
    public string? Name { get; set; }

    public static BranchTableDto FromResponse(BranchResponseDto response)
    {
        return new BranchTableDto
        {
            Id = response.Id,
            Name = response.Name
        };
    }
}
