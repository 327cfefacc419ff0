// Stand-in for the host's API (Autodesk.Revit.DB): a rectangle in screen pixels.
namespace Autodesk.Revit.DB
{
    public class Rectangle
    {
        public Rectangle(int left, int top, int right, int bottom)
        {
        }
    }
}
