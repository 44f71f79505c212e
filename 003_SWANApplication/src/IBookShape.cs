/*
 * Defines a point-based shape that can be scaled, hit-tested by point index, moved whole or per
 * point, and drawn, shown or cleared.
 */
using System.Windows;

namespace SWANApplication
{
    public interface IBookShape
    {
        void Scale(double factorX, double factorY);
        int HitTest(Point point, int excludeIndex = -1);
        bool IsCornerPoint(int index);
        bool MovePoint(int index, Point point);
        bool Move(Point point);

        void Draw();
        void Show(bool isShow);
        void Clear();
    }
}
