using Soltatix.ApiProtocol.UserDtos;

namespace Soltatix.App.ViewModels.Forms;

/// <summary>
/// The base gets the text "User" and edits a UserRequestDto.
/// </summary>
public class UserFormViewModel() : FormViewModelBase<UserRequestDto>("User");
