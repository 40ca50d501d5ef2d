/*
 * A rectangle outline shape kept in FBRect, with eight resize handles around its border. HitTest
 * checks the handles first when selected, then a band around the outline. MoveHandleTo moves the
 * edges a handle touches, which can leave a negative width or height that Draw and Normalize undo
 * through GetNormalizedRectangle. ShapeEllipse uses the same static overloads.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RenleVan
{
    [Serializable]
    public class ShapeRectangle : DrawObject
    {
        /// <summary>
        /// 使超类获得对类型名的了解
        /// 初始化公共的参数和对象标识符
        /// </summary>
        public ShapeRectangle()
        {
            this.ObjectType = GlobalParam.ObjectType.ShapeRectangle;
            //设置类型名和获得标识符，例如rectangle1
            this.GenerateID(GlobalParam.ObjectType.ShapeRectangle);
            this.SetRectangle(0, 0, 1, 1);
            Initialize();
        }

        public ShapeRectangle(int x, int y, int width, int height)
        {
            this.ObjectType = GlobalParam.ObjectType.ShapeRectangle;
            GenerateID(GlobalParam.ObjectType.ShapeRectangle);
            // The rectangle is stored as given, without normalizing, so a negative width or height
            // stays until Normalize is called.
            this.FBRect = new Rectangle(x, y, width, height);
            Initialize();
        }

        public override void Draw(System.Drawing.Graphics g,DrawArea drawArea)
        {
            Pen drawPen = new Pen(this.Color, this.PenWidth);
            // Drawing uses a normalized copy, so an inverted FBRect still draws correctly.
            g.DrawRectangle(drawPen, GetNormalizedRectangle(FBRect));
            drawPen.Dispose();
        }

        protected void SetRectangle(int x, int y, int width, int height)
        {
            this.FBRect = new System.Drawing.Rectangle(x, y, width, height);
        }

        public override int HandleCount
        {
            get
            {
                return 8;
            }
        }

        public override Point GetHandle(int handleNumber)
        {
            int x, y;
            // Handles run clockwise from the top-left: odd numbers are corners, even numbers are
            // edge midpoints. Midpoints use integer division, so a width of 7 puts handle 2 at X +
            // 3; numbers outside 1 to 8 return the top-left corner.
            int xCenter = FBRect.X + FBRect.Width / 2;
            int yCenter = FBRect.Y + FBRect.Height / 2;
            x = FBRect.X;
            y = FBRect.Y;
            switch (handleNumber)
            {
                case 1://左上角
                    x = FBRect.X;
                    y = FBRect.Y;
                    break;
                case 2:
                    x = xCenter;
                    y = FBRect.Y;
                    break;
                case 3://右上角
                    x = FBRect.Right;
                    y = FBRect.Y;
                    break;
                case 4:
                    x = FBRect.Right;
                    y = yCenter;
                    break;
                case 5://右下角
                    x = FBRect.Right;
                    y = FBRect.Bottom;
                    break;
                case 6:
                    x = xCenter;
                    y = FBRect.Bottom;
                    break;
                case 7://左下角
                    x = FBRect.X;
                    y = FBRect.Bottom;
                    break;
                case 8:
                    x = FBRect.X;
                    y = yCenter;
                    break;
            }
            return new Point(x, y);
        }

        /// <summary>
        /// 测试点是否在框图位置存在
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override int HitTest(Point point)
        {
            // Handles are checked only while selected and before the outline, so a selected
            // rectangle reports a handle number in preference to 0.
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

        /// <summary>
        /// 判断当前点是否在对象范围内
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool PointInObject(Point point)
        {
            // Only a band 3 pixels either side of the outline hits, not the interior. For FBRect
            // (10,10,100,50), rectOut is (7,7,106,56) and rectIn is (13,13,94,44): point (11,30)
            // hits, while (50,30) lies in rectIn and misses.
            Rectangle rectOut = new Rectangle(FBRect.X - 3, FBRect.Y - 3, FBRect.Width + 3 * 2, FBRect.Height + 3 * 2);
            Rectangle rectIn = new Rectangle(FBRect.X + 3, FBRect.Y + 3, FBRect.Width - 3 * 2, FBRect.Height - 3 * 2);
            return rectOut.Contains(point) && !rectIn.Contains(point);
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            // Opposite handles share a cursor: 1 and 5 one diagonal, 3 and 7 the other, 2 and 6
            // vertical, 4 and 8 horizontal.
            switch (handleNumber)
            {
                case 1:
                case 5:
                    return Cursors.SizeNWSE;
                case 2:
                case 6:
                    return Cursors.SizeNS;
                case 3:
                case 7:
                    return Cursors.SizeNESW;
                case 4:
                case 8:
                    return Cursors.SizeWE;
                default:
                    return Cursors.Default;
            }
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // Only the edges a handle touches take the mouse position, then the rectangle is
            // rebuilt from the four edges; unknown numbers leave it unchanged. Dragging handle 4
            // of (10,10,100,50) to X 0 gives width -10, which GetNormalizedRectangle later turns
            // into (0,10,10,50).
            int left = FBRect.Left;
            int top = FBRect.Top;
            int right = FBRect.Right;
            int bottom = FBRect.Bottom;
            switch (handleNumber)
            {
                case 1://左上角
                    left = point.X;
                    top = point.Y;
                    break;
                case 2:
                    top = point.Y;
                    break;
                case 3://右上角
                    right = point.X;
                    top = point.Y;
                    break;
                case 4:
                    right = point.X;
                    break;
                case 5://右下角
                    right = point.X;
                    bottom = point.Y;
                    break;
                case 6:
                    bottom = point.Y;
                    break;
                case 7://左下角
                    left = point.X;
                    bottom = point.Y;
                    break;
                case 8:
                    left = point.X;
                    break;
            }
            SetRectangle(left, top, right - left, bottom - top);
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            // True only when FBRect lies wholly inside the given rectangle.
            return rectangle.Contains(this.FBRect);
        }

        public override void Move(int deltaX, int deltaY)
        {
            // Only the position shifts; width and height keep their values, so an inverted
            // rectangle stays inverted.
            this.FBRect = new Rectangle(this.FBRect.X + deltaX, this.FBRect.Y + deltaY, this.FBRect.Width, this.FBRect.Height);
        }

        public override void Normalize()
        {
            // Afterwards width and height are zero or positive, and the same area is covered.
            this.FBRect = ShapeRectangle.GetNormalizedRectangle(FBRect);
        }

        public static System.Drawing.Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)
        {
            // Coordinates are swapped so that x1 <= x2 and y1 <= y2; corners (50,40) and (10,20)
            // give (10,20,40,20).
            if (x2 < x1)
            {
                int temX = x2;
                x2 = x1;
                x1 = temX;
            }
            if (y2 < y1)
            {
                int temY = y2;
                y2 = y1;
                y1 = temY;
            }
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        public static System.Drawing.Rectangle GetNormalizedRectangle(Point p1, Point p2)
        {
            return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }

        public static System.Drawing.Rectangle GetNormalizedRectangle(System.Drawing.Rectangle r)
        {
            // The rectangle is turned into its two corners, so X 10 with width -10 becomes a
            // rectangle from X 0 to 10.
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }
    }
}
