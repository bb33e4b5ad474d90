/*
 * Private constructor setting the id and label, callable only inside the class.
 */
namespace Soltatix.Api.Db;

public partial class AppFunctionality
{
    private AppFunctionality(int id, string label)
    {
        Id = id;
        _label = label;
    }
}
