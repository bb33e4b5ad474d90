/*
 * DataPackage subclass for live frames; it adds no members.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class LiveDataPackage : DataPackage
{
    public LiveDataPackage()
    {
    }
}
