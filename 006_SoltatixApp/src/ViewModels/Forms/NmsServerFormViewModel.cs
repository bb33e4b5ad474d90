using System.Collections.Generic;
using Soltatix.ApiProtocol.Branch;
using Soltatix.ApiProtocol.NmsServer;

namespace Soltatix.App.ViewModels.Forms;

public class NmsServerFormViewModel() : FormViewModelBase<NmsServerRequestDto>("NMS server")
{
    /// <summary>
    /// This list stays empty until the caller fills it.
    /// </summary>
    public List<BranchResponseDto> Branches { get; set; } = [];
}
