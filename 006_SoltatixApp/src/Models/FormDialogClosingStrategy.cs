namespace Soltatix.App.Models;

/// <summary>
/// How a form dialog was closed. Cancel is the default, so a window closed any other way than by
/// Submit reads as not submitted.
/// </summary>
public enum FormDialogClosingStrategy
{
    Cancel,
    Submit
}
