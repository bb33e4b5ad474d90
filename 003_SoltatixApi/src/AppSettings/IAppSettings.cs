/*
 * Contract for settings classes, each exposing a fixed section name.
 */
namespace Soltatix.Api.AppSettings;

public interface IAppSettings
{
    string SectionName { get; }
}
