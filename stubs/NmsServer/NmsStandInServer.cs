// Stand-in for an NMS video server: answers the questions of Soltatix.Integrations.NmsVss from the
// streams of its data file. Each connection logs in with a user name and the MD5 of its password.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using Soltatix.Integrations.NmsVss.Models;

namespace NmsServer;

public class NmsStream
{
    public required string Path { get; init; }
    public required string PathMain { get; init; }
    public required string PathDivision { get; init; }
    public string? Description { get; init; }
    public string DeviceName { get; init; } = "";
    public int NMSId { get; init; }
    public int VideoWidth { get; init; }
    public int VideoHeight { get; init; }
    public DateTime RecordFrom { get; init; }
    public DateTime RecordTo { get; init; }
}

public class NmsData
{
    public required string Username { get; init; }
    public required string Password { get; init; }
    public Dictionary<string, int> Version { get; init; } = new();
    public List<NmsStream> Streams { get; init; } = [];

    public static NmsData Load(string path) => System.Text.Json.JsonSerializer.Deserialize<NmsData>(File.ReadAllText(path))!;
}

public sealed class NmsStandInServer(NmsData data) : IDisposable
{
    private TcpListener _listener = new(IPAddress.Loopback, 0);
    private readonly CancellationTokenSource _stop = new();
    private static readonly Newtonsoft.Json.JsonSerializer Serializer = new();

    private readonly ConcurrentDictionary<CommandParameter, int> _questionCounts = new();

    public NmsData Data => data;

    /// <summary>
    /// How many questions of the parameter the server has received, over all connections.
    /// </summary>
    public int QuestionCount(CommandParameter parameter) => _questionCounts.GetValueOrDefault(parameter);
    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

    public void Start(int port = 0)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        _ = AcceptLoop();
    }

    private async Task AcceptLoop()
    {
        while (!_stop.IsCancellationRequested)
        {
            TcpClient client;
            try
            {
                client = await _listener.AcceptTcpClientAsync(_stop.Token);
            }
            catch (Exception)
            {
                return;
            }

            _ = Task.Run(() => Serve(client));
        }
    }

    private async Task Serve(TcpClient client)
    {
        using var _ = client;
        var stream = client.GetStream();
        var writeLock = new SemaphoreSlim(1);
        string? userName = null;
        var loggedIn = false;
        var describedPaths = new HashSet<string>();
        var frameNumbers = new Dictionary<string, int>();
        try
        {
            using var reader = new BsonDataReader(stream) { SupportMultipleContent = true, CloseInput = false };
            while (!_stop.IsCancellationRequested && reader.Read())
            {
                var question = Serializer.Deserialize<Command>(reader)!;
                _questionCounts.AddOrUpdate(question.Parameter, 1, (_, count) => count + 1);
                var value = question.ParameterValue as JObject;
                switch (question.Parameter)
                {
                    case CommandParameter.UserName:
                        userName = question.ParameterValue as string;
                        break;
                    case CommandParameter.UserPassword:
                        loggedIn = userName == data.Username && question.ParameterValue as string == Md5(data.Password);
                        await Send(stream, writeLock, Answer(question, CommandParameter.LoginInfo, loggedIn));
                        break;
                    case var _ when !loggedIn:
                        // Nothing but the login is answered before a successful login.
                        break;
                    case CommandParameter.ServerVersion:
                        await Send(stream, writeLock, Answer(question, question.Parameter, data.Version));
                        break;
                    case CommandParameter.DeviceList:
                        await Send(stream, writeLock, Answer(question, question.Parameter, new
                        {
                            UserName = userName,
                            StreamsInfo = data.Streams.Select(s => new
                            {
                                s.Path, s.PathMain, s.PathDivision, s.Description, s.DeviceName, s.NMSId,
                                VideoEnable = true,
                                IsRecording = true,
                                RecordInf = new { IsRecord = true, RecordFrom = s.RecordFrom, RecordTo = s.RecordTo }
                            }).ToArray()
                        }));
                        break;
                    case CommandParameter.Picture:
                        // A path the server does not stream gets no answer.
                        if (Find(value) is { } pictureStream)
                        {
                            await Send(stream, writeLock, Answer(question, question.Parameter,
                                Frame(pictureStream.Path, FrameType.VideoMJPEG, 0, DateTime.UtcNow)));
                        }

                        break;
                    case CommandParameter.PlaybackDaysList:
                        var daysStream = Find(value);
                        await Send(stream, writeLock, Answer(question, question.Parameter, new
                        {
                            Path = value?["Path"]?.ToString(),
                            Code = daysStream is null ? PlaybackResponseCode.NoData : PlaybackResponseCode.Ok,
                            RecordsDays = daysStream is null ? [] : RecordDays(daysStream)
                        }));
                        break;
                    case CommandParameter.PlaybackRecordsList:
                        var recordsStream = Find(value);
                        var from = Max(value?["From"]?.ToObject<DateTime>() ?? DateTime.MinValue, recordsStream?.RecordFrom);
                        var to = Min(value?["To"]?.ToObject<DateTime>() ?? DateTime.MaxValue, recordsStream?.RecordTo);
                        var hasRecords = recordsStream is not null && from < to;
                        await Send(stream, writeLock, Answer(question, question.Parameter, new
                        {
                            Path = value?["Path"]?.ToString(),
                            Code = hasRecords ? PlaybackResponseCode.Ok : PlaybackResponseCode.NoData,
                            RecordsRange = hasRecords ? new { From = from, To = to } : null
                        }));
                        break;
                    case CommandParameter.PlaybackData:
                        var playbackStream = Find(value);
                        if (playbackStream is null)
                        {
                            break;
                        }

                        if (describedPaths.Add(playbackStream.Path))
                        {
                            await Send(stream, writeLock, Answer(question, CommandParameter.StreamDescribe, new
                            {
                                playbackStream.Path,
                                VideoCodec = VideoCodecType.H264,
                                playbackStream.VideoWidth,
                                playbackStream.VideoHeight
                            }));
                        }

                        var start = value?["Time"]?.ToObject<DateTime>() ?? playbackStream.RecordFrom;
                        var count = Math.Max(1, value?["Count"]?.ToObject<int>() ?? 1);
                        for (var i = 0; i < count; i++)
                        {
                            var number = frameNumbers.GetValueOrDefault(playbackStream.Path);
                            frameNumbers[playbackStream.Path] = number + 1;
                            // Every 25th frame, the first among them, is a key frame.
                            var frameType = number % 25 == 0 ? FrameType.VideoH264_I : FrameType.VideoH264_P;
                            await Send(stream, writeLock, Answer(question, question.Parameter,
                                Frame(playbackStream.Path, frameType, number, start.AddMilliseconds(40 * number))));
                        }

                        break;
                }
            }
        }
        catch (Exception ex) when (ex is IOException or JsonException or ObjectDisposedException or InvalidOperationException)
        {
            // The client went away.
        }
    }

    private NmsStream? Find(JObject? value) => data.Streams.FirstOrDefault(s => s.Path == value?["Path"]?.ToString());

    private static DateTime[] RecordDays(NmsStream stream)
    {
        var days = new List<DateTime>();
        for (var day = stream.RecordFrom.Date; day <= stream.RecordTo; day = day.AddDays(1))
        {
            days.Add(day);
        }

        return days.ToArray();
    }

    private static DateTime Max(DateTime value, DateTime? other) => other is { } o && o > value ? o : value;

    private static DateTime Min(DateTime value, DateTime? other) => other is { } o && o < value ? o : value;

    private static object Frame(string path, FrameType frameType, int frameId, DateTime timeStamp) => new
    {
        StreamPath = path,
        FrameId = frameId,
        FrameType = frameType,
        StreamType = StreamType.Video,
        TimeStamp = timeStamp,
        Data = Encoding.UTF8.GetBytes($"{path}#{frameId}:{frameType}")
    };

    private static Command Answer(Command question, CommandParameter parameter, object? value) => new()
    {
        Id = question.Id,
        CommandType = CommandType.Answer,
        Parameter = parameter,
        ParameterValue = value
    };

    private static async Task Send(Stream stream, SemaphoreSlim writeLock, Command answer)
    {
        await writeLock.WaitAsync();
        try
        {
            using var buffer = new MemoryStream();
            using (var writer = new BsonDataWriter(buffer))
            {
                Serializer.Serialize(writer, answer);
            }

            await stream.WriteAsync(buffer.ToArray());
        }
        finally
        {
            writeLock.Release();
        }
    }

    private static string Md5(string input) => BitConverter.ToString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

    public void Dispose()
    {
        _stop.Cancel();
        _listener.Stop();
    }
}
