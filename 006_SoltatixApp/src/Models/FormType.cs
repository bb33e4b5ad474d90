namespace Soltatix.App.Models;

/// <summary>
/// Whether a form creates a new record or edits an existing one.
/// </summary>
public enum FormType
{
    Create,
    Edit
}
