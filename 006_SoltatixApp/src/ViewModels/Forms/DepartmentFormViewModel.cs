/*
 * Form view model for departments, built on the department request.
 */
using Soltatix.ApiProtocol.Department;

namespace Soltatix.App.ViewModels.Forms;

public class DepartmentFormViewModel() : FormViewModelBase<DepartmentRequestDto>("Department");
