/*
 * Holds a width and height as two independent integer values that can be set freely.
 */
namespace Soltatix.Utils.Dtos;

public class Dimensions {
    public int Width { get; set; }
    public int Height { get; set; }

    public Dimensions(int width, int height) {
        Width = width;
        Height = height;
    }

    public Dimensions() {
    }
}
