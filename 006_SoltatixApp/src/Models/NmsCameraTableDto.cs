/*
 * Camera row model holding stream paths, feature switches, AI settings and an identifier.
 * FromResponse copies every field from the API response one to one.
 */
using Soltatix.ApiProtocol.NmsCamera;
using Soltatix.Utils.Dtos;

namespace Soltatix.App.Models;

public class NmsCameraTableDto
{
    public int Id { get; set; }
    public required string Name { get; set; }
    public required string NmsMainStreamPath { get; set; }
    public required string NmsSubStreamPath { get; set; }
    
    public bool AccessControlEnabled { get; set; }
		
    public bool AlertingEnabled { get; set; }
		
    public bool AbandonedObjectEnabled { get; set; }
		
    /// <summary>
    /// The threshold is nullable and copied as is, so a response without a threshold leaves it
    /// null.
    /// </summary>
    public decimal? AiConfidenceThreshold { get; set; }
    
    public Rectangle AiAnalysisRectangle { get; set; }
		
    public required string UniqueIdentifier { get; set; }
		
    public int NmsServerId { get; set; }

    /// <summary>
    /// The required members make this initializer fail to compile if a new required field is left
    /// out.
    /// </summary>
    public static NmsCameraTableDto FromResponse(NmsCameraResponseDto dto)
    {
        return new NmsCameraTableDto
        {
            Id = dto.Id,
            Name = dto.Name,
            NmsMainStreamPath = dto.NmsMainStreamPath,
            NmsSubStreamPath = dto.NmsSubStreamPath,
            AiConfidenceThreshold = dto.AiConfidenceThreshold,
            AiAnalysisRectangle = dto.AiAnalysisRectangle,
            AlertingEnabled = dto.AlertingEnabled,
            AbandonedObjectEnabled = dto.AbandonedObjectEnabled,
            AccessControlEnabled = dto.AccessControlEnabled,
            NmsServerId = dto.NmsServerId,
            UniqueIdentifier = dto.UniqueIdentifier,
        };
    }
}
