// Stand-in for the host's API (Autodesk.Revit.DB): a rectangle in screen pixels.
namespace Autodesk.Revit.DB
{
    public class Rectangle
    {
        public Rectangle(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }
}
