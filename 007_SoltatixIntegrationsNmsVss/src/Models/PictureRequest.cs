/*
 * Request for a still picture of one stream path at a preset ImageSize.
 */
namespace Soltatix.Integrations.NmsVss.Models;

internal class PictureRequest
{
    public string? Path { get; set; }
    public ImageSize Size { get; set; }
}
