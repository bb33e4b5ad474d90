namespace Soltatix.Api.AppSettings;

public class UpdateSettings : IAppSettings
{
    public string SectionName => "UpdateSettings";
    /// <summary>
    /// Address of the update feed that names the newest server version and serves its package.
    /// </summary>
    public string FeedUrl { get; set; } = string.Empty;
}
