/*
 * A straight line shape held as two end points instead of a rectangle, each end being a drag
 * handle. HitTest returns handle 1 or 2, 0 for the body or -1 for a miss; Move and MoveHandleTo
 * change the points directly. PointInObject accepts points within a band about 3 pixels wide
 * around the segment, and IntersectsWith requires both ends inside the given rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RenleVan
{
    [Serializable]
    public class ShapeLine : DrawObject
    {
        private Point startPoint = new Point(0, 0);//起点
        private Point endPoint = new Point(0, 0);//终点

        public ShapeLine(int x1, int y1, int x2, int y2)
        {
            this.ObjectType = GlobalParam.ObjectType.ShapeLine;
            GenerateID(GlobalParam.ObjectType.ShapeLine);
            this.startPoint = new Point(x1, y1);
            this.endPoint = new Point(x2, y2);
            Initialize();
        }

        public Point StartPoint
        {
            set { this.startPoint = value; }
            get { return this.startPoint; }
        }

        public Point EndPoint
        {
            set { this.endPoint = value; }
            get { return this.endPoint; }
        }

        public override void Draw(System.Drawing.Graphics g,DrawArea drawArea)
        {
            // Antialiasing is set on the caller's Graphics and stays on for whatever is drawn on
            // it afterwards; the line is always black, whatever Color holds.
            g.SmoothingMode = SmoothingMode.AntiAlias;//抗锯齿
            Pen drawPen = new Pen(Color.Black, this.PenWidth);
            g.DrawLine(drawPen, this.startPoint.X, this.startPoint.Y, this.endPoint.X, this.endPoint.Y);
            drawPen.Dispose();
        }

        public override int HandleCount
        {
            get { return 2; }
        }

        public override Point GetHandle(int handleNumber)
        {
            // Handle 1 is the start point; every other number, out-of-range ones included, returns
            // the end point.
            if (handleNumber == 1)
            {
                return this.startPoint;
            }
            return this.endPoint;
        }

        /// <summary>
        /// 测试点是否在框图位置存在
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override int HitTest(Point point)
        {
            // Handles are tested only while the line is selected, and before the body, so a click
            // on a handle of a selected line returns its number rather than 0.
            if (this.Selected)//先判断此时是不修改处于状态
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                }
            }
            if (PointInObject(point))
            {
                return 0;
            }
            return -1;
        }

        public override bool PointInObject(Point point)
        {
            Point p1 = this.startPoint;
            Point p2 = this.endPoint;
            Point p0;//由于p1、p2的位置不确定，下面的区域判断对象有区别，为区分二者，故让p1表示左边的点，p2表示右边的点
            if (p1.X > p2.X)
            {
                p0 = p2;
                p2 = p1;
                p1 = p0;
            }
            // Inflating a zero-size rectangle by 3 gives a 6-by-6 box centred on each end; their
            // union is the coarse bounds test before the exact one.
            Rectangle rect1 = new Rectangle(p1.X, p1.Y, 0, 0);
            Rectangle rect2 = new Rectangle(p2.X, p2.Y, 0, 0);
            rect1.Inflate(3, 3);//用于鼠标双击时，选中对象，由于点在FBRect外的距离
            rect2.Inflate(3, 3);//用于鼠标双击时，选中对象
            int lp, rp;
            if (System.Drawing.Rectangle.Union(rect1, rect2).Contains(point))
            {
                // The 0.001 test on integers means equal Y values, the horizontal case; it must
                // come first because the sloped branches divide by the Y difference.
                if (System.Math.Abs(p1.Y - p2.Y) < 0.001)
                    return System.Math.Abs(point.Y - p1.Y) < 3;
                else if (Math.Abs(p1.X - p2.X) < 0.001 && Math.Abs(point.X - p1.X) < 3)
                    return true;
                else if (p1.Y < p2.Y)//这种情况两个斜点都在，宜采用直线方程再判断其点位置是在左，还是右
                {
                    // lp and rp are the X positions, at the point's Y, of two parallel lines
                    // through the end boxes' opposite corners; a hit lies strictly between them.
                    // With p1 (0,0), p2 (30,30) and point (15,15): lp = -3 + 30 * (15 - 3) / 30 =
                    // 9 and rp = 3 + 30 * (15 + 3) / 30 = 21, so 15 is a hit. Integer division
                    // truncates toward zero.
                    lp = rect1.Left + (rect2.Left - rect1.Left) * (point.Y - rect1.Bottom) / (rect2.Bottom - rect1.Bottom);//两个点的y值相等时，不能为分母
                    rp = rect1.Right + (rect2.Right - rect1.Right) * (point.Y - rect1.Top) / (rect2.Top - rect1.Top);
                    return point.X > lp && point.X < rp;
                }
                else
                {
                    // For a line rising to the right the top and bottom corners swap roles, so the
                    // left bound follows the top corners and the right bound the bottom ones.
                    lp = rect1.Left + (rect2.Left - rect1.Left) * (point.Y - rect1.Top) / (rect2.Top - rect1.Top);
                    rp = rect1.Right + (rect2.Right - rect1.Right) * (point.Y - rect1.Bottom) / (rect2.Bottom - rect1.Bottom);//两个点的y值相等时，不能为分母
                    return point.X > lp && point.X < rp;
                }
            }
            return false;
        }

        /// <summary>
        /// 当前的光标形式
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            // Both end handles show the move-all cursor; any other number gets the default cursor.
            switch (handleNumber)
            {
                case 1:
                case 2:
                    return Cursors.SizeAll;
                default:
                    return Cursors.Default;
            }
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // Handle 1 drags the start point; any other number drags the end point.
            if (handleNumber == 1)
            {
                //点的移动
                this.startPoint = point;
            }
            else
            {
                this.endPoint = point;
            }
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            // True only when both ends, and so the whole segment, lie inside the rectangle; a line
            // crossing it with an end outside gives false.
            return rectangle.Contains(this.startPoint) && rectangle.Contains(this.endPoint);
        }

        public override void Move(int deltaX, int deltaY)
        {
            // The Point fields are changed in place, which works because they are fields, not
            // properties returning copies.
            this.startPoint.X += deltaX;
            this.startPoint.Y += deltaY;
            this.endPoint.X += deltaX;
            this.endPoint.Y += deltaY;
        }
    }
}
