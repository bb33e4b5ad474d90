/*
 * Describes an NMS camera to clients: its name, main and sub stream paths, the server that owns
 * it, and its AI settings for access control, alerting, abandoned objects, confidence and analysis
 * area.
 */
using Soltatix.Utils.Dtos;

namespace Soltatix.ApiProtocol.NmsCamera;

public class NmsCameraResponseDto
{
    public int Id { get; set; }
    public string? UniqueIdentifier { get; set; }
    public required string Name { get; set; }
    public required string NmsMainStreamPath { get; set; }
    public required string NmsSubStreamPath { get; set; }

    public bool AccessControlEnabled { get; set; }
    public bool AlertingEnabled { get; set; }
    public bool AbandonedObjectEnabled { get; set; }
    /// <summary>
    /// Nullable, so a camera can have no confidence threshold set.
    /// </summary>
    public decimal? AiConfidenceThreshold { get; set; }
    public Rectangle AiAnalysisRectangle { get; set; }

    /// <summary>
    /// Links the camera to the NmsServer entry that carries it.
    /// </summary>
    public int NmsServerId { get; set; }
}
