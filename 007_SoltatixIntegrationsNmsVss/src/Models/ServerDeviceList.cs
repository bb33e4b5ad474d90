/*
 * Device list answer that ParseValue builds for DeviceList payloads: user, server version numbers,
 * panic flag and one entry per stream. ServerStreamInfo describes one stream: its paths, mode,
 * enabled media, recording info, owner ids and state. Path, PathMain, PathDivision and DeviceName
 * are non-nullable strings with no initializer, so they stay null when the payload leaves them
 * out. INmsClient.GetDevicesList returns an array of ServerStreamInfo.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class ServerDeviceList
{
    public string? UserName { get; init; }
    public int NmsVersion { get; init; }
    public int NmsSubVersion { get; init; }
    public int RevisionNr { get; init; }
    public bool IsPanic { get; init; }
    public int NMSid { get; init; }
    public ServerStreamInfo[]? StreamsInfo { get; init; }
}

public class ServerStreamInfo
{

    public string Path { get; init; }

    public bool CameraSpeakerSupport { get; init; }

    public int ServerPort { get; init; }

    public bool AllowUnauthorized { get; init; }

    public string PathMain { get; init; }

    public string PathDivision { get; init; }

    public CameraStreamMode StreamMode { get; init; }

    public bool VideoEnable { get; init; }

    public bool AudioEnable { get; init; }

    public bool OtherEnable { get; init; }

    public string? Description { get; init; }

    public RecordInfo? RecordInf { get; init; }

    public int NMSId { get; init; }

    public int OwnerNMSId { get; init; }

    public bool IsDisabled { get; init; }

    public bool IsPtzOn { get; init; }

    public bool IsRecording { get; init; }

    /// <summary>
    /// Falls back to Stopped when the payload has no State.
    /// </summary>
    public ECameraState State { get; init; } = ECameraState.Stopped;

    public bool IsMotion { get; init; }

    public FisheyeParameters? FisheyeParams { get; init; }

    public string DeviceName { get; init; }
}
