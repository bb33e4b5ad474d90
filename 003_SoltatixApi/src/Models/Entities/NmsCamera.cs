/*
 * Camera on an NMS server with main and sub stream paths, flags for access control, alerting and
 * abandoned-object detection, an optional AI confidence threshold and analysis rectangle; its name
 * is the label.
 */
using Soltatix.Models.Interfaces;
using Soltatix.Utils.Dtos;

namespace Soltatix.Models.Entities;

public class NmsCamera : EntityBase, ILabelledEntity
{
    public string? UniqueIdentifier { get; set; }
    public required string Name { get; set; }
    public required string NmsMainStreamPath { get; set; }
    public required string NmsSubStreamPath { get; set; }
    public bool AccessControlEnabled { get; set; }
    public bool AlertingEnabled { get; set; }
    public bool AbandonedObjectEnabled { get; set; }
    public decimal? AiConfidenceThreshold { get; set; }
    public Rectangle? AiAnalysisRectangle { get; set; }
    public int NmsServerId { get; set; }
    public NmsServer NmsServer { get; set; } = null!;

    public string Label => Name;
}
