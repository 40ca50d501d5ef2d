/*
 * A text box shape: it draws CurText in Arial 12 inside FBRect and offers four corner handles, of
 * which only the right-hand two resize it. Unlike ShapeRectangle, any point inside the box counts
 * as a hit. It derives from DrawObject, so it keeps its own SetRectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace RenleVan
{
    /// <summary>
    /// 绘图里的文本框类
    /// </summary>
    [Serializable]
    public class ShapeText : DrawObject
    {
        private string curText;//当前分割的字符

        /// <summary>
        /// 使超类获得对类型名的了解
        /// 初始化公共的参数和对象标识符
        /// </summary>
        public ShapeText(string str)
        {
            // The constructor stores the text, type and identifier only; FBRect is not set here.
            this.curText = str;
            this.ObjectType = GlobalParam.ObjectType.ShapeText;
            //设置类型名和获得标识符，例如 DesignLib.rectangle1
            this.GenerateID(GlobalParam.ObjectType.ShapeText);
        }

        public string CurText
        {
            set { this.curText = value; }
            get { return this.curText; }
        }

        /// <summary>
        /// 覆盖此方法画图形
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g, DrawArea drawArea)
        {
            // DrawString with a layout rectangle wraps and clips the text to FBRect; a new font
            // and brush are created and disposed on each paint.
            Font myFont = new Font("Arial", 12);
            SolidBrush myBrush = new SolidBrush(Color.Black);
            Pen drawPen = new Pen(Color.Black);
            //画对象
            g.DrawString(this.CurText, myFont, myBrush, this.FBRect);
            myFont.Dispose();myBrush.Dispose();drawPen.Dispose();
        }

        /// <summary>
        /// 重写定义图形的边角数
        /// </summary>
        public override int HandleCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// 得到图形的一个角的点
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        public override Point GetHandle(int handleNumber)
        {
            // Handles go clockwise from the top-left: 1 top-left, 2 top-right, 3 bottom-right, 4
            // bottom-left; other numbers return the top-left.
            int x = FBRect.X;
            int y = FBRect.Y;
            switch (handleNumber)
            {
                case 1://左上角
                    x = FBRect.X;
                    y = FBRect.Y;
                    break;
                case 2:
                    x = FBRect.Right;
                    y = FBRect.Y;
                    break;
                case 3://右下角
                    x = FBRect.Right;
                    y = FBRect.Bottom;
                    break;
                case 4:
                    x = FBRect.X;
                    y = FBRect.Bottom;
                    break;
            }
            return new Point(x, y);
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // Handles 1 and 4 change nothing, so dragging never moves the left edge. Handles 2 and
            // 3 move the right edge only when the new width would exceed 10 pixels, but always
            // move the top or bottom: with left at 100, dragging handle 3 to (105, 200) keeps the
            // right edge and sets the bottom to 200.
            int left = FBRect.Left;
            int top = FBRect.Top;
            int right = FBRect.Right;
            int bottom = FBRect.Bottom;
            switch (handleNumber)
            {
                case 1://左上角
                    break;
                case 2:
                    if (point.X - left > 10)//如果宽度大于10个单位，便可以改变宽度
                        right = point.X;
                    top = point.Y;
                    break;
                case 3://右下角
                    if (point.X - left > 10)
                        right = point.X;
                    bottom = point.Y;
                    break;
                case 4:
                    break;
            }
            SetRectangle(left, top, right - left, bottom - top);
        }

        protected void SetRectangle(int x, int y, int width, int height)
        {
            this.FBRect = new System.Drawing.Rectangle(x, y, width, height);
        }

        /// <summary>
        /// 测试点是否在框图位置存在
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override int HitTest(Point point)
        {
            // Handles are tested only while selected and before the body, so a handle click
            // returns its number rather than 0.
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

        public override Cursor GetHandleCursor(int handleNumber)
        {
            // Handles 1 and 3 share one diagonal cursor, 2 and 4 the other.
            switch (handleNumber)
            {
                case 1:
                    return Cursors.SizeNWSE;
                case 2:
                    return Cursors.SizeNESW;
                case 3:
                    return Cursors.SizeNWSE;
                case 4:
                    return Cursors.SizeNESW;
                default:
                    return Cursors.Default;
            }
        }

        public override bool PointInObject(Point point)
        {
            // Any point inside the box is a hit, not only points near its border.
            return this.FBRect.Contains(point);
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            // True only when the whole text box lies inside the given rectangle.
            return rectangle.Contains(this.FBRect);
        }

        public override void Move(int deltaX, int deltaY)
        {
            this.FBRect = new Rectangle(this.FBRect.X + deltaX, this.FBRect.Y + deltaY, this.FBRect.Width, this.FBRect.Height);
        }
    }
}
