using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Soltatix.Integrations.NmsVss.Models;
using System.Net.Sockets;
using System.Threading.Channels;

namespace Soltatix.Integrations.NmsVss.Services.Client;

/// <summary>
/// A lower-level but less chaotic <see cref="TcpClient"/>
/// that sends NMS commands over two reference channels.
/// </summary>
/// <remarks>
/// Designed to damn near immediately dispose when disconnected.
/// </remarks>
internal sealed class NmsTcpClient : IDisposable
{
    /// <summary>
    /// When the channel is full, SendCommand waits until the writer loop has sent a command.
    /// </summary>
    private const int InChannelCapacity = 64;

    // note: creating a channel of some limited capacity is important
    // because there can be an issue with the server or client
    // that would stop either of the ends from reading messages
    // and therefore redundant messages would fill memory
    private readonly Channel<Command> _inChannel;
    private readonly NetworkStream _stream;
    private readonly INmsMessageProcessor _messageProcessor;
    private readonly ILogger<NmsTcpClient> _logger;
    private readonly CancellationTokenSource _disposeSignal = new();

    /// <summary>
    /// Initializes a new TCP client from provided <see cref="TcpClient"/>
    /// </summary>
    private NmsTcpClient(TcpClient client, INmsMessageProcessor messageProcessor, ILogger<NmsTcpClient> logger)
    {
        _messageProcessor = messageProcessor;
        _logger = logger;
        _stream = client.GetStream();

        // this BoundedChannelOptions config allows to dispatch multiple messages across multiple
        // writers without waiting, and then awaiting writer loop until it gets them eventually
        // it also enables continuations, because we don't want high-levels to block our writer
        // all high-level subsystems are expected to hop off if they must (and they do)

        _inChannel = Channel.CreateBounded<Command>(
            new BoundedChannelOptions(InChannelCapacity)
            {
                SingleWriter = false, SingleReader = true,
                AllowSynchronousContinuations = true
            });

        // writing is done first as there should be no
        // incoming commands until a question has been sent.
        _ = Task.Run(() => Start(_disposeSignal.Token));
    }

    /// <summary>
    /// False once disposed, even if the socket still reports connected.
    /// </summary>
    public bool Connected => _stream.Socket.Connected && !_disposeSignal.IsCancellationRequested;

    /// <summary>
    /// Only queues the command; send errors surface in the writer loop log, not to the caller.
    /// </summary>
    public ValueTask SendCommand(Command command) => _inChannel.Writer.WriteAsync(command);

    #region Static Methods

    /// <summary>
    /// Asynchronously initializes an instance of <see cref="NmsTcpClient"/>, fails if connection attempt fails.
    /// </summary>
    public static async Task<NmsTcpClient> ConnectAsync(string hostname, int port, INmsMessageProcessor messageProcessor, ILogger<NmsTcpClient> logger)
    {
        // The TcpClient is disposed if connecting fails; on success its stream is owned by
        // NmsTcpClient.
        var client = new TcpClient();
        try
        {
            // This is why: https://github.com/dotnet/runtime/issues/23378
            await client.ConnectAsync(hostname, port);
        }
        catch
        {
            client.Dispose();
            throw;
        }

        return new NmsTcpClient(client, messageProcessor, logger);
    }

    #endregion

    private async Task Start(CancellationToken token)
    {
        try
        {
            // The first loop to finish ends the connection; disposing closes the stream, which
            // ends the other loop too.
            await Task.WhenAny(
                StartWriterLoop(token),
                StartReaderLoop(token)
            );
        }
        finally
        {
            Dispose();
        }
    }

    private async Task StartReaderLoop(CancellationToken token)
    {
        await Task.Yield();

        try
        {
            while (!token.IsCancellationRequested)
            {
                // A new reader is created whenever the current one reaches the end of its content.
                // Because CloseInput is false, disposing the reader leaves the stream open.
                using var reader = new BsonDataReader(_stream)
                {
                    SupportMultipleContent = true,
                    CloseInput = false
                };

                var readAny = false;
                while (await reader.ReadAsync(token))
                {
                    readAny = true;
                    // A null document throws, which ends the reader loop and, through Start, the
                    // whole connection.
                    var command = Serializer.Deserialize<Command>(reader) ??
                                  throw NmsClientThrowHelper.DeserializationFailure();

                    // Deserialize (with custom converter) performs initial parsing of integral command parameters
                    // indicated my "ParameterType" fields, however more advanced values such as
                    // CameraRecord or StreamInfo are provided as a JToken, that further deserialization
                    // utilities can deserialize themselves, without handling the entire Command model;
                    // therefore, and furthermore, plainly saving us from fugly deserialization code.
                    command.ParseValue();

                    // Awaited in turn, so messages are handled one at a time and in the order
                    // received.
                    await _messageProcessor.Handle(command);
                }

                // A new reader that reads nothing is at the end of the stream: the server has closed
                // the connection, so the loop ends and Start disposes it.
                if (!readAny)
                    break;
            }
        }
        catch (Exception exn) when (exn is not OperationCanceledException)
        {
            _logger.LogError(exn, "Reader loop failed");
        }
        finally
        {
            _logger.LogInformation("Reader loop finished");
        }
    }

    private async Task StartWriterLoop(CancellationToken token)
    {
        await Task.Yield();

        try
        {
            using var writer = new BsonDataWriter(_stream)
            {
                CloseOutput = false
            };

            await foreach (var package in _inChannel.Reader.ReadAllAsync(token))
            {
                // Each command is flushed separately so that the question reaches the server right
                // away.
                Serializer.Serialize(writer, package);
                await writer.FlushAsync(token);
            }
        }
        catch (Exception exn) when (exn is not OperationCanceledException)
        {
            _logger.LogError(exn, "Writer loop failed");
        }
        finally
        {
            _logger.LogInformation("Writer loop finished");
        }
    }

    private static readonly JsonSerializer Serializer = new();

    /// <summary>
    /// The flag check and Cancel are not atomic, so concurrent calls can both pass the check.
    /// </summary>
    public void Dispose()
    {
        // this is to avoid second dispose call when channel gets closed and `Start` finishes
        if (_disposeSignal.IsCancellationRequested)
            return;

        _disposeSignal.Cancel();

        _stream.Dispose();

        // Queued commands are discarded, and completing the writer makes later SendCommand calls
        // throw.
        while (_inChannel.Reader.TryRead(out _))
        {
        }

        _inChannel.Writer.TryComplete();
    }
}
