/*
 * Runs NmsClient, PlaybackForwarder, StreamInfoSetter and PlaybackSessionClient against an
 * NmsStandInServer. xUnit builds the class for each test, so each test gets a fresh server with
 * two streams and the login root/secret, started in the constructor and disposed in Dispose. The
 * tests cover the version, device, frame and playback queries, a refused login, a server that
 * closes the connection, disposal while a query is pending, one handler per parameter, and
 * playback frames reaching registered handlers, with the forwarder writing nothing before the
 * first key frame.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json.Linq;
using NmsServer;
using Soltatix.Integrations.NmsVss.Models;
using Soltatix.Integrations.NmsVss.Services;
using Soltatix.Integrations.NmsVss.Services.Client;
using Soltatix.Integrations.NmsVss.Settings;
using Xunit;

namespace Soltatix.Tests;

/// <summary>
/// The NMS client's calls against the NMS stand-in on a free loopback port.
/// </summary>
public sealed class NmsClientTests : IDisposable
{
    /// <summary>
    /// A UTC instant, so the record ranges built from it and compared below are in UTC.
    /// </summary>
    private static readonly DateTime RecordFrom = new(2026, 12, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// cam1 records from 1 December 00:00 to 3 December 12:00, which touches three calendar days.
    /// cam2 records for six hours and has no Description.
    /// </summary>
    private readonly NmsStandInServer _server = new(new NmsData
    {
        Username = "root",
        Password = "secret",
        Version = new() { ["Major"] = 5, ["Minor"] = 2, ["Build"] = 31 },
        Streams =
        [
            new NmsStream { Path = "cam1/main", PathMain = "cam1/main", PathDivision = "cam1/sub", Description = "Entrance", NMSId = 1, RecordFrom = RecordFrom, RecordTo = RecordFrom.AddDays(2).AddHours(12) },
            new NmsStream { Path = "cam2/main", PathMain = "cam2/main", PathDivision = "cam2/sub", NMSId = 3, RecordFrom = RecordFrom, RecordTo = RecordFrom.AddHours(6) }
        ]
    });

    public NmsClientTests() => _server.Start();

    /// <summary>
    /// Only the password varies. The other settings match the server's data and its port.
    /// </summary>
    private NMSServerSettings Settings(string password = "secret") =>
        new() { Ip = "127.0.0.1", Port = _server.Port, Username = "root", Password = password };

    /// <summary>
    /// Each call builds a new client from the factory, and every test disposes the clients it
    /// makes.
    /// </summary>
    private INmsClient CreateClient(string password = "secret") =>
        new NmsClientFactory(NullLoggerFactory.Instance).CreateClient(Settings(password));

    [Fact]
    public async Task Queries_AnswerFromTheServersStreams()
    {
        using var client = CreateClient();

        // "5.2.31" is made from the Major, Minor and Build entries of the server's Version.
        Assert.Equal("5.2.31", await client.GetVersionAsync());
        Assert.Equal(["cam1/main", "cam2/main"], (await client.GetDevicesList()).Select(d => d.PathMain));
        // The URL is built from the settings' Ip, the given port and the path.
        Assert.Equal("rtsp://127.0.0.1:554/cam1/main", client.GetRtspUrl("cam1/main", 554));

        var frame = await client.GetLastFrame("cam1/main");
        // Only the path and the "#" that begins the server's frame data are checked.
        Assert.StartsWith("cam1/main#", System.Text.Encoding.UTF8.GetString(frame.Data!));

        var days = await client.GetPlaybackDaysList("cam1/main");
        // Three days, because cam1's range runs from 1 December into 3 December.
        Assert.Equal(3, days.RecordsDays!.Length);

        var records = await client.GetPlaybackRecordsList("cam2/main", RecordFrom.AddHours(2), RecordFrom.AddDays(1));
        // Asked from 02:00 to the next day, cam2's range ends at its RecordTo of 06:00.
        // ToUniversalTime makes the comparison hold whatever Kind comes back.
        Assert.Equal(RecordFrom.AddHours(6), records.RecordsRange.To.ToUniversalTime());
    }

    [Fact]
    public async Task ServerInfo_TellsWhetherTheLoginWasAccepted()
    {
        using var client = CreateClient();
        // The right password gives LoggedIn true together with the version.
        var info = await client.GetServerInfo();
        Assert.True(info!.LoggedIn);
        Assert.Equal("5.2.31", info.Version);

        using var refused = CreateClient("wrong");
        // A wrong password still gets an answer: LoggedIn is false and there is no version, while
        // GetVersionAsync throws NmsLoginException.
        var refusedInfo = await refused.GetServerInfo();
        Assert.False(refusedInfo!.LoggedIn);
        Assert.Null(refusedInfo.Version);
        await Assert.ThrowsAsync<NmsLoginException>(() => refused.GetVersionAsync());
    }

    [Fact]
    public async Task Queries_AnsweredWithoutAValue_GiveNull()
    {
        // With Version null the server answers the version question without a value. The client
        // must return null rather than throw.
        using var server = new NmsStandInServer(new NmsData { Username = "root", Password = "secret", Version = null! });
        server.Start();
        using var client = new NmsClientFactory(NullLoggerFactory.Instance).CreateClient(new NMSServerSettings { Ip = "127.0.0.1", Port = server.Port, Username = "root", Password = "secret" });

        Assert.Null(await client.GetVersionAsync());
    }

    [Fact]
    public async Task ServerClosingTheConnection_EndsIt_SoTheNextQueryConnectsAnew()
    {
        using var client = CreateClient();
        await client.GetVersionAsync();
        // Once stopped, the stand-in answers the next question and then closes the connection.
        _server.Dispose();
        // This question is still answered. The delay gives the stopped server time to close the
        // socket.
        await client.GetVersionAsync();
        await Task.Delay(500);

        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));
        // The next query must connect anew, and that fails with SocketException because nothing is
        // listening. The token stops the wait after ten seconds.
        await Assert.ThrowsAsync<System.Net.Sockets.SocketException>(() => client.GetVersionAsync(timeout.Token));
    }

    [Fact]
    public void PlaybackSessionQuestions_AreAnsweredWithTheirOwnParameter()
    {
        // Both playback session questions are answered with their own parameter, while a
        // UserPassword question is answered with LoginInfo.
        Assert.Equal(CommandParameter.PlaybackCreateSession, Command.GetAnswerParameter(CommandParameter.PlaybackCreateSession));
        Assert.Equal(CommandParameter.PlaybackCloseSession, Command.GetAnswerParameter(CommandParameter.PlaybackCloseSession));
        Assert.Equal(CommandParameter.LoginInfo, Command.GetAnswerParameter(CommandParameter.UserPassword));
    }

    [Fact]
    public void RegisterHandler_AllowsOneHandlerPerParameter()
    {
        using var client = CreateClient();
        client.RegisterHandler(CommandParameter.PlaybackData, _ => ValueTask.CompletedTask);

        // A second handler for the same parameter throws until the first one is unregistered.
        Assert.ThrowsAny<Exception>(() => client.RegisterHandler(CommandParameter.PlaybackData, _ => ValueTask.CompletedTask));
        client.UnregisterHandler(CommandParameter.PlaybackData);
        client.RegisterHandler(CommandParameter.PlaybackData, _ => ValueTask.CompletedTask);
    }

    [Fact]
    public async Task Dispose_FailsAPendingQuery()
    {
        var client = CreateClient();
        await client.GetVersionAsync();
        // The server does not answer for a path it does not stream.
        var pending = client.GetLastFrame("no/such/path");
        // The delay lets the question reach the server before Dispose, so the failure comes from
        // disposing with a query still pending.
        await Task.Delay(200);

        client.Dispose();

        // Awaiting the pending query must throw ObjectDisposedException instead of hanging.
        await Assert.ThrowsAsync<ObjectDisposedException>(() => pending);
    }

    [Fact]
    public async Task PlaybackData_ReachesTheRegisteredForwarderAndStreamInfoSetter()
    {
        using var client = CreateClient();
        using var output = new MemoryStream();
        var described = new TaskCompletionSource<StreamDescribe>();
        // The client passes answers with these parameters to the registered handlers. The
        // forwarder writes frame data to output, and the setter completes the TaskCompletionSource
        // with the stream description.
        client.RegisterHandler(CommandParameter.PlaybackData, new PlaybackForwarder(output, NullLogger.Instance));
        client.RegisterHandler(CommandParameter.StreamDescribe, new StreamInfoSetter(d => described.TrySetResult(d)));

        // Asks with id 0 for three frames of cam1/main from RecordFrom, in playback state.
        await client.SendCommand(Command.Question(0, CommandParameter.PlaybackData,
            new PlaybackDataRequest { Path = "cam1/main", Count = 3, Time = RecordFrom, State = ECameraState.Playback }));

        Assert.Equal("cam1/main", (await described.Task.WaitAsync(TimeSpan.FromSeconds(10))).Path);
        const string frames = "cam1/main#0:VideoH264_Icam1/main#1:VideoH264_Pcam1/main#2:VideoH264_P";
        // Frames arrive asynchronously, so the test waits on the byte count before comparing the
        // text.
        await TestEnvironment.WaitUntil(() => output.ToArray().Length >= frames.Length);
        Assert.Equal(frames, System.Text.Encoding.UTF8.GetString(output.ToArray()));
    }

    [Fact]
    public void PlaybackForwarder_WritesNothingBeforeTheFirstKeyFrame()
    {
        using var output = new MemoryStream();
        var forwarder = new PlaybackForwarder(output, NullLogger.Instance);

        foreach (var (frameType, data) in new[] { (FrameType.VideoH264_P, "p0"), (FrameType.ControlSetNoVideo, "c"), (FrameType.VideoH265_I, "i1"), (FrameType.VideoH264_P, "p2") })
        {
            forwarder.Handle(new Command
            {
                CommandType = CommandType.Answer,
                Parameter = CommandParameter.PlaybackData,
                ParameterValue = JObject.FromObject(new { FrameType = frameType, Data = System.Text.Encoding.UTF8.GetBytes(data) })
            });
        }

        Assert.Equal("i1p2", System.Text.Encoding.UTF8.GetString(output.ToArray()));
    }

    [Fact]
    public async Task PlaybackSessionClient_Start_KeepsRequestingFrames()
    {
        using var cancellation = new CancellationTokenSource();
        // The session is given the settings, path, start time and factory, and opens its own
        // client through the factory. The token ends its work.
        using var session = new PlaybackSessionClient(Settings(), "cam1/main", "", RecordFrom,
            NullLogger<PlaybackSessionClient>.Instance, new NmsClientFactory(NullLoggerFactory.Instance), cancellation.Token);

        Assert.True(session.Start());

        // Three PlaybackData questions counted by the server show that the session keeps asking
        // after Start returns true.
        await TestEnvironment.WaitUntil(() => _server.QuestionCount(CommandParameter.PlaybackData) >= 3);
        cancellation.Cancel();
    }

    /// <summary>
    /// Stops this test's server. ServerClosingTheConnection stops it earlier, in the middle of the
    /// test.
    /// </summary>
    public void Dispose() => _server.Dispose();
}
