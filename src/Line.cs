/*
 * A single straight segment of a connection route between two points. It carries a colour, a flag
 * that allows it to be dragged, and a stored direction that decides how a drag moves it. GetCursor
 * and GetDirection instead recompute the direction from the current points.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenleVan
{
    /// <summary>
    /// Single line object
    /// All its attribute include the point to construct it.
    /// 
    /// </summary>
    [Serializable]
    public class Line
    {
        private Point startPoint;
        public Point StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        private Point endPoint;
        public Point EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        //Connection Line color
        private Color color;
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        //Only when The line is initialized by outnode can be moved.
        private bool movedAble;
        /// <summary>
        /// This starts false, and while it is false, Move does nothing and GetCursor returns the
        /// default cursor.
        /// </summary>
        public bool MovedAble
        {
            get { return movedAble; }
            set { movedAble = value; }
        }

        //Internal direction for reference
        public enum Direction
        {
            VERTICAL,
            HORIZONTAL
        }

        private Line.Direction lineDirection;

        public Line(Point start_Point, Point end_Point)
        {
            startPoint = start_Point;
            endPoint = end_Point;
            // Points within 1 pixel in X are marked vertical, and points within 1 pixel in Y are
            // marked horizontal. Horizontal wins when both hold. If neither holds, the field keeps
            // its default, VERTICAL.
            if (Math.Abs(start_Point.X - end_Point.X) <= 1)
                lineDirection = Line.Direction.VERTICAL;
            if (Math.Abs(start_Point.Y - end_Point.Y) <= 1)
                lineDirection = Line.Direction.HORIZONTAL;
            this.Color = Color.Black;
        }

        public void Move(int deltaX, int deltaY)
        {
            if (!movedAble)
                return;
            // Only startPoint changes here. A horizontal line takes deltaY, a vertical line takes
            // deltaX, and the other delta is ignored.
            if (lineDirection == Line.Direction.HORIZONTAL)
            {
                startPoint.Y += deltaY;
            }
            if (lineDirection == Line.Direction.VERTICAL)
            {
                startPoint.X += deltaX;
            }
        }

 
        //Whether a point is near line
        public bool PointNearLine(Point point)
        {
            // The hit area is the box around both endpoints, grown by 3 pixels on every side. For
            // (10,20)-(50,20), it covers X 7 to 52 and Y 17 to 22.
            Rectangle startRect = new Rectangle(startPoint.X, startPoint.Y, 0, 0);
            Rectangle endRect = new Rectangle(endPoint.X, endPoint.Y, 0, 0);
            Size size = new Size(3, 3);
            startRect.Inflate(size);
            endRect.Inflate(size);

            return Rectangle.Union(startRect, endRect).Contains(point);
        }


        public void Draw(Graphics g)
        {
            Pen normalLine = new Pen(this.Color, 1);
            g.DrawLine(normalLine, startPoint, endPoint);
            normalLine.Dispose();
        }

        //When a fb input link to out put.
        public System.Windows.Forms.Cursor GetCursor(Point point)
        {
            if (!movedAble)
                return Cursors.Default;
            // A horizontal line shows the up-down resize cursor and a vertical line shows the
            // left-right one, matching how Move shifts each.
            switch (this.GetDirection())
            {
                case Direction.HORIZONTAL:
                    return Cursors.SizeNS;
                case Direction.VERTICAL:
                    return Cursors.SizeWE;
                default:
                    return Cursors.Default;
            }

        }

        //Get the direction of one line
        public Line.Direction GetDirection()
        {
            // Only exactly equal Y values count as horizontal. Every other line, including a
            // diagonal one, is reported as vertical.
            if (startPoint.Y == endPoint.Y)
                return Direction.HORIZONTAL;
            else
                return Direction.VERTICAL;
        }
    }
}
