/*
 * Fisheye lens geometry as whole numbers, attached to a stream through
 * ServerStreamInfo.FisheyeParams.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class FisheyeParameters
{
    public int Width { get; init; }
    public int Height { get; init; }
    public int CenterX { get; init; }
    public int CenterY { get; init; }
    public int Diameter { get; init; }
    public int FocalLength { get; init; }
}
