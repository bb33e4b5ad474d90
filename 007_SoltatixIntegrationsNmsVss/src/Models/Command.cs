/*
 * A Command is one message in a question-and-answer exchange: a direction (CommandType), a
 * Parameter naming the subject, an optional payload and an Id. Question builds outgoing requests.
 * The public empty constructor with init properties lets other code, such as a JSON reader, fill
 * incoming ones. After that, ParseValue swaps a raw JObject payload for the model class that its
 * Parameter calls for. GetAnswerParameter says which parameter the reply to a given question
 * carries. Both switches throw ArgumentOutOfRangeException for any value they do not list, so a
 * new parameter needs a case in each.
 */
using Newtonsoft.Json.Linq;
using Soltatix.Integrations.NmsVss.Extensions;

namespace Soltatix.Integrations.NmsVss.Models;

public class Command
{

    public CommandType CommandType { get; init; }
    public CommandParameter Parameter { get; init; }
    /// <summary>
    /// The only settable property, because ParseValue replaces the raw payload with the typed model
    /// in place.
    /// </summary>
    public object? ParameterValue { get; set; }
    public int Id { get; init; }

    /// <summary>
    /// Always makes a Question; a value left at its null default is skipped by ParseValue.
    /// </summary>
    public static Command Question(int id, CommandParameter parameter, object? parameterValue = null) =>
        new(id, CommandType.Question, parameter, parameterValue);

    /// <summary>
    /// Private and called only by Question, so outside code gets commands either as questions or
    /// through the empty constructor.
    /// </summary>
    private Command(int id, CommandType commandType, CommandParameter parameter, object? parameterValue = null)
    {
        Id = id;
        CommandType = commandType;
        Parameter = parameter;
        ParameterValue = parameterValue;
    }

    /// <summary>
    /// For code that sets the init properties itself; CommandType stays Null (its zero value)
    /// unless that code sets it.
    /// </summary>
    public Command()
    {
    }

    /// <summary>
    /// Picks a target type from Parameter and converts a JObject payload to it, e.g. DeviceList
    /// with a JObject payload becomes a ServerDeviceList. Call it once per command: on a second
    /// call the value is already typed, the "as JObject" cast gives null and ParameterValue becomes
    /// null.
    /// </summary>
    public void ParseValue()
    {
        // Returns before the switch, so even an unlisted Parameter does not throw when there is no
        // payload.
        if(ParameterValue is null)
            return;
        
        switch (Parameter)
        {
            // Cases that only break leave ParameterValue exactly as it was received.
            case CommandParameter.Null:
            case CommandParameter.Time:
            case CommandParameter.UserLoginCount:
            case CommandParameter.UserName:
            case CommandParameter.UserPassword:
            case CommandParameter.LoginInfo:
                break;
            case CommandParameter.DeviceList:
                // A payload that is not a JObject, such as a JArray or a string, makes the cast
                // null, so ParameterValue becomes null rather than throwing.
                ParameterValue = (ParameterValue as JObject)?.ToObject<ServerDeviceList>();
                break;
            // Converted to the same response type as PlaybackRecordsList further down.
            case CommandParameter.PlaybackList:
                ParameterValue = (ParameterValue as JObject)?.ToObject<PlaybackRecordsListResponse>();
                break;
            case CommandParameter.ServerVersion:
                // Inside this namespace, Version means the Models class with Major, Minor and
                // Build, not System.Version.
                ParameterValue = (ParameterValue as JObject)?.ToObject<Version>();
                break;
            case CommandParameter.PTZCommand:
            case CommandParameter.LogRequest:
            case CommandParameter.LogDataTable:
                break;
            case CommandParameter.Event:
                ParameterValue = (ParameterValue as JObject)?.ToObject<TransportLog>(); break;
            case CommandParameter.IOStateChange:
            case CommandParameter.OutputState:
            case CommandParameter.IOList:
            case CommandParameter.IOStateList:
            case CommandParameter.PanicRecord:
            case CommandParameter.PosInfo:
            case CommandParameter.PosTextStream:
            case CommandParameter.PosDevList:
            case CommandParameter.BackAudio:
            case CommandParameter.BackAudioCloseConnection:
                break; 
            case CommandParameter.Picture: 
                // Picture payloads use the same DataPackage shape as frame data.
                ParameterValue = (ParameterValue as JObject)?.ToObject<DataPackage>();
                break;
            case CommandParameter.LiveData:
            case CommandParameter.PlaybackData:
                break;
            case CommandParameter.StreamDescribe:
                ParameterValue = (ParameterValue as JObject)?.ToObject<StreamDescribe>();
                break;
            case CommandParameter.ServerName:
            case CommandParameter.PlaybackPicture:
                break;
            case CommandParameter.PlaybackDaysList:
                ParameterValue = (ParameterValue as JObject)?.ToObject<PlaybackDaysListResponse>();
                break;
            case CommandParameter.PlaybackRecordsList:
                ParameterValue = (ParameterValue as JObject)?.ToObject<PlaybackRecordsListResponse>();
                break;
            case CommandParameter.SnlPtzCgi:
            case CommandParameter.ExportData:
            case CommandParameter.ExportDataList:
            case CommandParameter.ExportDataDownload:
            case CommandParameter.ExportDataRemove:
            case CommandParameter.PtzStatus:
            case CommandParameter.PlaybackRecordExists:
            case CommandParameter.CameraAnalytics:
            case CommandParameter.ActionCountersList:
            case CommandParameter.ActionCountersValue:
            case CommandParameter.AlarmActivate:
            case CommandParameter.ServerInfo:
            case CommandParameter.CameraThermal:
            case CommandParameter.Disconnect:
            case CommandParameter.Connect:
            case CommandParameter.PlaybackCreateSession:
            case CommandParameter.PlaybackCloseSession:
                break;
            default:
                // This single-string constructor stores the text as ParamName, so the parameter
                // and value show up there.
                throw new ArgumentOutOfRangeException($"Parameter: {Parameter}; Value: {ParameterValue}");
        }
    }
    

    /// <summary>
    /// Maps a question's parameter to the one its answer carries. UserName and UserPassword both
    /// map to LoginInfo, and every other listed value maps to itself, so
    /// GetAnswerParameter(UserPassword) returns LoginInfo. An unlisted value, such as an integer
    /// cast to the enum, throws ArgumentOutOfRangeException.
    /// </summary>
    public static CommandParameter GetAnswerParameter(CommandParameter parameter) =>
        parameter switch
        {
            CommandParameter.Null => CommandParameter.Null,
            CommandParameter.Time => CommandParameter.Time,
            CommandParameter.DeviceList => CommandParameter.DeviceList,
            CommandParameter.UserLoginCount => CommandParameter.UserLoginCount,
            CommandParameter.UserName => CommandParameter.LoginInfo,
            CommandParameter.UserPassword => CommandParameter.LoginInfo,
            CommandParameter.LoginInfo => CommandParameter.LoginInfo,
            CommandParameter.PlaybackList => CommandParameter.PlaybackList,
            CommandParameter.ServerVersion => CommandParameter.ServerVersion,
            CommandParameter.PTZCommand => CommandParameter.PTZCommand,
            CommandParameter.LogRequest => CommandParameter.LogRequest,
            CommandParameter.LogDataTable => CommandParameter.LogDataTable,
            CommandParameter.Event => CommandParameter.Event,
            CommandParameter.IOStateChange => CommandParameter.IOStateChange,
            CommandParameter.OutputState => CommandParameter.OutputState,
            CommandParameter.IOList => CommandParameter.IOList,
            CommandParameter.IOStateList => CommandParameter.IOStateList,
            CommandParameter.PanicRecord => CommandParameter.PanicRecord,
            CommandParameter.PosInfo => CommandParameter.PosInfo,
            CommandParameter.PosTextStream => CommandParameter.PosTextStream,
            CommandParameter.PosDevList => CommandParameter.PosDevList,
            CommandParameter.BackAudio => CommandParameter.BackAudio,
            CommandParameter.BackAudioCloseConnection => CommandParameter.BackAudioCloseConnection,
            CommandParameter.Picture => CommandParameter.Picture,
            CommandParameter.LiveData => CommandParameter.LiveData,
            CommandParameter.PlaybackData => CommandParameter.PlaybackData,
            CommandParameter.StreamDescribe => CommandParameter.StreamDescribe,
            CommandParameter.ServerName => CommandParameter.ServerName,
            CommandParameter.PlaybackPicture => CommandParameter.PlaybackPicture,
            CommandParameter.PlaybackDaysList => CommandParameter.PlaybackDaysList,
            CommandParameter.PlaybackRecordsList => CommandParameter.PlaybackRecordsList,
            CommandParameter.SnlPtzCgi => CommandParameter.SnlPtzCgi,
            CommandParameter.ExportData => CommandParameter.ExportData,
            CommandParameter.ExportDataList => CommandParameter.ExportDataList,
            CommandParameter.ExportDataDownload => CommandParameter.ExportDataDownload,
            CommandParameter.ExportDataRemove => CommandParameter.ExportDataRemove,
            CommandParameter.PtzStatus => CommandParameter.PtzStatus,
            CommandParameter.PlaybackRecordExists => CommandParameter.PlaybackRecordExists,
            CommandParameter.CameraAnalytics => CommandParameter.CameraAnalytics,
            CommandParameter.ActionCountersList => CommandParameter.ActionCountersList,
            CommandParameter.ActionCountersValue => CommandParameter.ActionCountersValue,
            CommandParameter.AlarmActivate => CommandParameter.AlarmActivate,
            CommandParameter.ServerInfo => CommandParameter.ServerInfo,
            CommandParameter.CameraThermal => CommandParameter.CameraThermal,
            CommandParameter.Disconnect => CommandParameter.Disconnect,
            CommandParameter.Connect => CommandParameter.Connect,
            CommandParameter.PlaybackCreateSession => CommandParameter.PlaybackCreateSession,
            CommandParameter.PlaybackCloseSession => CommandParameter.PlaybackCloseSession,
            _ => throw new ArgumentOutOfRangeException()
        };
}
