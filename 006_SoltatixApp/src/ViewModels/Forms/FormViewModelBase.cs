using Soltatix.App.Models;

namespace Soltatix.App.ViewModels.Forms;

/// <summary>
/// Base of the form view models shown in a FormWindow: the model the form edits and whether it
/// creates or edits.
/// </summary>
public abstract class FormViewModelBase<T> : ViewModelBase
{
    protected FormViewModelBase(string title) : base(title)
    {
    }

    public FormType FormType { get; set; } = FormType.Create;

    public required T FormModel { get; set; }
}
