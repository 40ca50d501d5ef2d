/*
 * Models one output pin of a function block: it stores the pin's name, number, value, data type
 * and connection count, and derives all of its geometry from the owning block's rectangle FBRect
 * and its 1-based NodeNo. GetPoint computes the pin's top-left corner, and NodeRect, FontRect,
 * LinkPoint and the hit test are built on it, so the owning block must keep FBRect current before
 * drawing or hit testing. Draw paints the pin as a raised or sunken box depending on
 * ConnectionCount and writes the name to its left. In DEBUG or ONLINE run mode it also calls
 * DrawValue, which writes CurrentValue just right of the block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace RenleVan
{
    /// <summary>
    /// Marked [Serializable] with no field marked [NonSerialized], so every field below, including
    /// the Rectangle and the value string, is part of the serialized state.
    /// </summary>
    [Serializable]
    public class OutNodeObject
    {
        /// <summary>
        /// 节点所属用户
        /// </summary>
        private string owner;

        /// <summary>
        /// 是否联机
        /// </summary>
        private Boolean linked;

        /// <summary>
        /// 该点的所要变量的代理名
        /// </summary>
        private string downStream;

        /// <summary>
        /// 节点名称
        /// </summary>
        private string nodeName;

        /// <summary>
        /// 节点类型,输出型
        /// </summary>
        private GlobalParam.IO_Type ioType;

        /// <summary>
        /// 节点编号
        /// </summary>        
        private int nodeNo;

        /// <summary>
        /// 功能块区域
        /// </summary>
        private Rectangle fbRect;

        /// <summary>
        /// 连线数
        /// </summary>
        private int connectionCount = 0;

        /// <summary>
        /// Left at the enum's default by the constructor; blocks such as SUB_FB assign it after
        /// creating the node.
        /// </summary>
        private GlobalParam.ValueType valueType;//数据类型

        /// <summary>
        /// Holds the value as text; the constructor starts it at "0", and DrawValue draws nothing
        /// while it is an empty string.
        /// </summary>
        private string currentValue;//数据值

        /// <summary>
        /// 输出节点初始化
        /// </summary>
        /// <param name="fb_rect"></param>
        /// <param name="node_No"></param>
        /// <param name="node_Name"></param>
        public OutNodeObject(Rectangle fb_rect, int node_No, string node_Name)
        {
            // The output type is set here and nothing in this class changes it later, although the
            // public IOType setter allows it.
            this.IOType = GlobalParam.IO_Type.OUTPUT;
            this.NodeNo = node_No;
            this.NodeName = node_Name;
            // Linked starts false; Draw recomputes it from ConnectionCount on every paint, so the
            // stored flag reflects the count as of the last Draw.
            this.Linked = false;
            this.fbRect = fb_rect;
            if (this.ConnectionCount > 0)
                this.linked = true;
            this.currentValue = "0";
            this.Owner = "";
        }

        #region 基本属性

        /// <summary>
        /// 节点所属用户
        /// </summary>
        public string Owner
        {
            set { this.owner = value; }
            get { return this.owner; }
        }

        /// <summary>
        /// 节点是否连线
        /// </summary>
        public Boolean Linked
        {
            set { this.linked = value; }
            get { return this.linked; }
        }

        /// <summary>
        /// 该点的所要变量的代理名
        /// </summary>
        public string DownStream
        {
            set { this.downStream = value; }
            get { return this.downStream; }
        }

        /// <summary>
        /// 输出点名称
        /// </summary>
        public string NodeName
        {
            set { this.nodeName = value; }
            get { return this.nodeName; }
        }

        /// <summary>
        /// 节点类型
        /// </summary>
        public GlobalParam.IO_Type IOType
        {
            set { this.ioType = value; }
            get { return this.ioType; }
        }

        /// <summary>
        /// 节点编号
        /// </summary>
        public int NodeNo
        {
            set { this.nodeNo = value; }
            get { return this.nodeNo; }
        }

        /// <summary>
        /// FB区域
        /// </summary>
        public Rectangle FBRect
        {
            set { this.fbRect = value; }
            get { return this.fbRect; }
        }

        /// <summary>
        /// 连线数
        /// </summary>
        public int ConnectionCount
        {
            // Draw and LinkPoint both read this count: Draw treats any value above zero as linked,
            // and LinkPoint uses values 1 to 7 to pick a small vertical offset for the line end.
            set { this.connectionCount = value; }
            get { return this.connectionCount; }
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        public GlobalParam.ValueType ValueType
        {
            set { this.valueType = value; }
            get { return this.valueType; }
        }

        /// <summary>
        /// 数据值
        /// </summary>
        public string CurrentValue
        {
            set { this.currentValue = value; }
            get { return this.currentValue; }
        }

        #endregion

        /// <summary>
        /// 绘制图块输出点
        /// </summary>
        /// <param name="g"></param>
        /// <param name="drawArea"></param>
        public void Draw(Graphics g, DrawArea drawArea)
        {
            // All GDI+ objects made here are disposed together at the end; the one pen is reused
            // with changing colors for the outline and both bevels.
            Pen line_Pen = new Pen(Color.White, 1);
            SolidBrush recBrush = new SolidBrush(Color.FromArgb(208, 208, 208));//点的颜色   
            Font font = new Font("Bold", 6);//FB块内的节点名称字体
            SolidBrush font_Brush = new SolidBrush(Color.FromArgb(0, 0, 0));
            g.DrawRectangle(line_Pen, this.NodeRect());//画出FB的输出节点图形
            g.FillRectangle(recBrush, this.NodeRect());
            // With GetPoint() as the top-left corner, point_1, point_2 and point_3 are the
            // top-right, bottom-right and bottom-left corners of the pin box; the bevel lines run
            // along its four edges.
            Point point_1 = new Point(this.GetPoint().X + GlobalParam.nodeWidth, this.GetPoint().Y);
            Point point_2 = new Point(this.GetPoint().X + GlobalParam.nodeWidth, this.GetPoint().Y + GlobalParam.nodeHeight);
            Point point_3 = new Point(this.GetPoint().X, this.GetPoint().Y + GlobalParam.nodeHeight);
            // Linked is refreshed from ConnectionCount before the bevel is chosen, so the picture
            // always follows the current count.
            if (this.ConnectionCount > 0)
                this.Linked = true;
            else
                this.Linked = false;
            // A linked pin gets dark top and left edges with white bottom and right edges, which
            // looks pressed in; an unlinked pin gets the reverse and looks raised.
            if (this.Linked == true)//画已经连接的输出节点线条
            {
                line_Pen.Color = Color.FromArgb(50, 50, 50);
                g.DrawLine(line_Pen, this.GetPoint(), point_1);
                g.DrawLine(line_Pen, this.GetPoint(), point_3);
                line_Pen.Color = Color.White;
                g.DrawLine(line_Pen, point_1, point_2);
                g.DrawLine(line_Pen, point_2, point_3);
            }
            else//画没有连接的输出节点线条
            {
                line_Pen.Color = Color.White;
                g.DrawLine(line_Pen, this.GetPoint(), point_1);
                g.DrawLine(line_Pen, this.GetPoint(), point_3);
                line_Pen.Color = Color.FromArgb(50, 50, 50);
                g.DrawLine(line_Pen, point_1, point_2);
                g.DrawLine(line_Pen, point_2, point_3);
            }
            // Far alignment right-justifies the name inside FontRect, a box font.Height * 8 pixels
            // wide that ends at the pin's left edge, so the text sits just left of the pin.
            StringFormat fontFormat = new StringFormat();
            fontFormat.Alignment = StringAlignment.Far;
            g.DrawString(this.NodeName, font, font_Brush, this.FontRect(font.Height, 8), fontFormat);
            //Draw value
            if (drawArea.RunMode == GlobalParam.RunMode.DEBUG || drawArea.RunMode == GlobalParam.RunMode.ONLINE)
                this.DrawValue(g);

            recBrush.Dispose(); line_Pen.Dispose(); font_Brush.Dispose(); font.Dispose(); fontFormat.Dispose();
        }

        /// <summary>
        /// 绘制数据值
        /// </summary>
        /// <param name="g"></param>
        public void DrawValue(Graphics g)
        {
            // An empty value draws nothing and creates no GDI+ objects.
            if (this.currentValue.Length > 0)
            {
                System.Drawing.Font valueFont = new System.Drawing.Font("Bold", 8);//FB块内的事件名称字体
                SolidBrush valueBrush = new SolidBrush(Color.Blue);     // Make a solid blue brush.
                StringFormat valueFormat = new StringFormat();           // Create a StringFormat object
                valueFormat.Alignment = StringAlignment.Near;
                //为了输出字符不报错
                try
                {
                    // The value box starts one pixel right of the block's right edge and 6 pixels
                    // above the pin's top, is two node heights tall and gets nodeHeight pixels of
                    // width per character; a 5-character value with a nodeHeight of 10 gives a box
                    // 50 wide and 20 tall. Any exception from building the box or drawing is
                    // swallowed, so the rest of the block still paints.
                    Rectangle valueRect = new Rectangle(this.FBRect.Right + 1, this.GetPoint().Y - 6, GlobalParam.nodeHeight * this.currentValue.Length, GlobalParam.nodeHeight + GlobalParam.nodeHeight);
                    g.DrawString(this.currentValue, valueFont, valueBrush, valueRect, valueFormat);
                }
                catch
                {
                }
                // Disposal sits after the try, so the font, brush and format are released even
                // when drawing threw.
                valueFont.Dispose(); valueBrush.Dispose(); valueFormat.Dispose();
            }
        }

        /// <summary>
        /// 输出节点图形
        /// </summary>
        /// <returns></returns>
        public Rectangle NodeRect()
        {
            // The pin box is nodeWidth by nodeHeight at GetPoint(); Draw paints it and PointInNode
            // tests against it, so changing it moves both the picture and the clickable area.
            Rectangle returnRect = new Rectangle(this.GetPoint().X, this.GetPoint().Y, GlobalParam.nodeWidth, GlobalParam.nodeHeight);
            return returnRect;
        }

        /// <summary>
        /// The box is fontHeight * CharNo wide and ends at the node's left edge. With fontHeight 9
        /// and CharNo 8 it is 72 pixels wide, starting 72 pixels left of the node.
        /// </summary>
        private Rectangle FontRect(int fontHeight, int CharNo)
        {
            //画输出点的文本
            return new Rectangle(this.GetPoint().X - fontHeight * CharNo, this.GetPoint().Y, fontHeight * CharNo, fontHeight);
        }

        /// <summary>
        /// 框图输出节点图形
        /// </summary>
        /// <returns></returns>
        private Point GetPoint()
        {
            // The pin sits nodeWidth plus OffsetToLeftRightBorder in from the block's right edge,
            // and each NodeNo step moves it 16 pixels down from the first row: NodeNo 1 is the
            // first row and NodeNo 3 lies 32 pixels below it.
            Point point = new Point(0, 0);
            //画出FB块的输出节点
            point.X = this.FBRect.Right - GlobalParam.nodeWidth - GlobalParam.OffsetToLeftRightBorder;
            point.Y = this.FBRect.Y + GlobalParam.OffsetToTopBottomBorder + GlobalParam.OffsetToLeftRightBorder + 16 * (this.NodeNo - 1);
            return point;
        }

        /// <summary>
        /// 得到输出节点位置,也就是执行顺序的点
        /// </summary>
        /// <returns></returns>
        public Point LinkPoint()
        {
            // The result lies on the block's right edge, 4 pixels below the pin's top. Counts 2 to
            // 7 shift its Y by -1, +1, -2, +2, -3, +3 in turn around that centre; a count of 0, 1
            // or above 7 keeps no offset. With 4 connections and a pin top at Y 120 the result is
            // (FBRect.Right, 122).
            int nodeLinkCount = this.ConnectionCount;
            Point point_1 = new Point(0, 0);//第一个点是FB的线到顺序输出层的起始点
            Point point_2 = new Point(0, 0);//第二个点是线往跳到执行层的重心点，只有它发生变化 
            point_1.X = this.FBRect.Right;
            point_2.X = this.FBRect.Right;
            point_1.Y = this.GetPoint().Y + 4;
            switch (nodeLinkCount)
            {
                case 1: point_2.Y = point_1.Y; break;
                case 2: point_2.Y = point_1.Y - 1; break;
                case 3: point_2.Y = point_1.Y + 1; break;
                case 4: point_2.Y = point_1.Y - 2; break;
                case 5: point_2.Y = point_1.Y + 2; break;
                case 6: point_2.Y = point_1.Y - 3; break;
                case 7: point_2.Y = point_1.Y + 3; break;
                default: point_2.Y = point_1.Y; break;
            }
            return point_2;
        }

        /// <summary>
        /// 鼠标是否在节点图形内
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Boolean PointInNode(Point point)
        {
            return this.NodeRect().Contains(point);
        }

        /// <summary>
        /// 获得鼠标樣式
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Cursor GetCursor(Point point)
        {
            if (this.PointInNode(point))
            {
                // Over the pin, a cursor is loaded from CurStar.cur in the application's base
                // directory on each call; anywhere else the default arrow is returned.
                string filePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                filePath += "CurStar.cur";
                return new Cursor(filePath);
            }
            else
                return Cursors.Default;
        }
    }
}
