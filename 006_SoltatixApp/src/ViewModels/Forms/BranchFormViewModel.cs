/*
 * Form view model for branches, built on the branch request.
 */
using Soltatix.ApiProtocol.Branch;

namespace Soltatix.App.ViewModels.Forms;

public class BranchFormViewModel() : FormViewModelBase<BranchRequestDto>("Branch");
