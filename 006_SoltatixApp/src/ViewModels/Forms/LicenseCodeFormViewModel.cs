using Soltatix.App.Models;

namespace Soltatix.App.ViewModels.Forms;

/// <summary>
/// The base gets the text "License code" and edits a LicenseCodeDto.
/// </summary>
public class LicenseCodeFormViewModel() : FormViewModelBase<LicenseCodeDto>("License code");
