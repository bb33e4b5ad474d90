/*
 * Carries the branch name a client sends to create or edit a branch.
 */
namespace Soltatix.ApiProtocol.Branch;

public class BranchRequestDto
{
    public string? Name { get; set; }
}
