namespace Soltatix.Utils.Dtos;

/// <summary>
/// Plain X/Y position and Width/Height size in integers.
/// </summary>
public class Rectangle
{
    public int X { get; set; }
    public int Y { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
}
