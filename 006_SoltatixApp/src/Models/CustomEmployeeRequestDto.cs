/*
 * Adds to the employee request an observable list of picked photo files, which starts empty.
 */
using System.Collections.ObjectModel;
using Avalonia.Platform.Storage;
using Soltatix.ApiProtocol.Employee;

namespace Soltatix.App.Models;

public class CustomEmployeeRequestDto : EmployeeRequestDto
{
    public ObservableCollection<IStorageFile> SelectedPhotos { get; set; } = [];
}
