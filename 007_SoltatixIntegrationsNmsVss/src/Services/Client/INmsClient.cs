/*
 * Client contract with a server. It queries the version, device list, playback days and records,
 * server info and the last frame of a camera, and builds an RTSP URL. It also sends raw Command
 * objects and registers one INmsMessageProcessor per CommandParameter. It is IDisposable.
 */
using Soltatix.Integrations.NmsVss.Dtos;
using Soltatix.Integrations.NmsVss.Models;

namespace Soltatix.Integrations.NmsVss.Services.Client;

public interface INmsClient : IDisposable
{
    public Task<string> GetVersionAsync(CancellationToken token = default);
    public Task<ServerStreamInfo[]> GetDevicesList(CancellationToken token = default);
    /// <summary>
    /// Range query for one camera path between from and to.
    /// </summary>
    public Task<PlaybackRecordsListResponse> GetPlaybackRecordsList(string path, DateTime from, DateTime to,
        CancellationToken token = default);
    /// <summary>
    /// Returns list of days with recordings of specified camera
    /// </summary>
    /// <param name="path">camera path</param>
    /// <param name="token"></param>
    public Task<PlaybackDaysListResponse> GetPlaybackDaysList(string path, CancellationToken token = default);

    public string GetRtspUrl(string path, int rtspPort);

    public Task<NmsServerInfo?> GetServerInfo(CancellationToken token = default);

    public Task<DataPackage> GetLastFrame(string cameraPath, CancellationToken token = default);

    public ValueTask SendCommand(Command question);

    /// <summary>
    /// Returns the concrete NmsClient, not the interface, so calls can be chained but the caller is
    /// tied to that class.
    /// </summary>
    public NmsClient RegisterHandler(CommandParameter parameter, INmsMessageProcessor processor);
    public NmsClient UnregisterHandler(CommandParameter parameter);
}
