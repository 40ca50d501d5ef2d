/*
 * An input pin of a function block. It holds the pin's link flag, upstream name, value type and
 * current value as text, and draws itself inside its block. Every position it uses is worked out
 * from FBRect and NodeNo. The owning block must therefore copy its current rectangle into FBRect
 * before drawing or hit-testing, as the block Draw methods do. In DEBUG or ONLINE run mode, Draw
 * also writes the current value to the left of the block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenleVan
{
    /// <summary>
    /// Construct node for IN FBObject
    /// Each has a stand-alone name, for readibility.
    /// </summary>
    [Serializable]
    public class InNodeObject
    {
        String owner;
        public String Owner
        {
            get { return owner; }
            set { owner = value; }

        }

        /// <summary>
        /// ObjList.ResetNode clears this flag when the pin's connection is deleted. When it is
        /// true, Draw swaps the bevel shading and adds the arrow triangle.
        /// </summary>
        bool linked; //this input node's link sign
        public bool Linked
        {
            get { return linked; }
            set { linked = value; }
        }

        String upStream; //Records upstream output node's name, when "Linked" is true
        public String UpStream
        {
            get { return upStream; }
            set { upStream = value; }
        }

        String nodeName;
        public String NodeName
        {
            get { return nodeName; }
            set { nodeName = value; }
        }

        /// <summary>
        /// The constructor always sets this to INPUT.
        /// </summary>
        GlobalParam.IO_Type ioType;
        public GlobalParam.IO_Type IOType
        {
            get { return ioType; }
            set { ioType = value; }
        }

        /// <summary>
        /// The pin number counts from 1: GetPoint uses NodeNo - 1, so pin 1 sits at the top slot
        /// and each later pin sits 16 pixels lower.
        /// </summary>
        int nodeNo;
        public int NodeNo
        {
            get { return nodeNo; }
            set { nodeNo = value; }
        }

        //====================================
        //Attribute for FB
        Rectangle fbRect;
        /// <summary>
        /// Rectangle is a value type, so this is a copy of the block's rectangle. It does not
        /// follow the block when the block moves until the owner assigns it again.
        /// </summary>
        public Rectangle FBRect
        {
            get { return fbRect; }
            set { fbRect = value; }
        }
        //====================================
        //cursor shape
        [NonSerialized]
        Cursor cursor;
        /// <summary>
        /// The backing field is not serialized, so it is null after loading, and GetCursor loads
        /// the cursor file again.
        /// </summary>
        public System.Windows.Forms.Cursor Cursor
        {
            get { return cursor; }
            set { cursor= value; }
        }

        GlobalParam.ValueType valueType;
        public GlobalParam.ValueType ValueType
        {
            get { return valueType; }
            set { valueType = value; }

        }

        /// <summary>
        /// The constructor sets this to "0". DrawValue skips an empty string.
        /// </summary>
        String currentValue;
        public String CurrentValue
        {
            get { return currentValue; }
            set {currentValue= value; }

        }

        /// <summary>
        /// ValueType is not set here, so it stays DIGITAL, the enum's first member, unless the
        /// caller sets it.
        /// </summary>
        public InNodeObject(Rectangle fb_rect, int node_No, String node_Name)
        {
            IOType = GlobalParam.IO_Type.INPUT;
            NodeNo = node_No;
            NodeName = node_Name;
            Linked = false;
            fbRect = fb_rect;
            currentValue = "0";
            Owner = "";
        }

        public void Draw(System.Drawing.Graphics g, DrawArea drawArea)
        {
            Pen normalLine = new Pen(Color.White, 1);
            SolidBrush background = new SolidBrush(Color.FromArgb(208, 208, 208));
            Font nodeNoFont = new Font("Bold", 6);
            SolidBrush fontBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

            g.DrawRectangle(normalLine, NodeRect());
            g.FillRectangle(background, NodeRect());

            //Draw the triangle
            Point rightPoint = new Point(GetPoint().X + GlobalParam.nodeWidth,
                GetPoint().Y);
            Point downPoint = new Point(GetPoint().X + GlobalParam.nodeWidth,
                GetPoint().Y + GlobalParam.nodeHeight);
            Point lftPoint = new Point(GetPoint().X,
                GetPoint().Y + GlobalParam.nodeHeight);

            // For a pin at (x,y), the corners are (x+8,y), (x+8,y+8) and (x,y+8). A linked pin
            // gets dark top and left edges and light bottom and right edges. An unlinked pin gets
            // the reverse.
            if (Linked)
            {
                normalLine.Color = Color.FromArgb(50, 50, 50);
                g.DrawLine(normalLine, GetPoint(), rightPoint);
                g.DrawLine(normalLine, GetPoint(), lftPoint);
                normalLine.Color = Color.White;
                g.DrawLine(normalLine, rightPoint, downPoint);
                g.DrawLine(normalLine, downPoint, lftPoint);
                DrawTriangle(g);
            }
            else
            {
                normalLine.Color = Color.White;
                g.DrawLine(normalLine, GetPoint(), rightPoint);
                g.DrawLine(normalLine, GetPoint(), lftPoint);
                normalLine.Color = Color.FromArgb(50, 50, 50);
                g.DrawLine(normalLine, rightPoint, downPoint);
                g.DrawLine(normalLine, downPoint, lftPoint);
            }

            // The label box starts 1 pixel right of the pin square and is the font height times
            // nodeWidth (8) wide.
            g.DrawString(NodeName,
                nodeNoFont,
                fontBrush,
                FontRect(nodeNoFont.Height, GlobalParam.nodeWidth));
            
            //if run mode is debug run mode is online .output the currentvalue.
            if ((drawArea.RunMode ==GlobalParam.RunMode.DEBUG )||(drawArea.RunMode ==GlobalParam.RunMode.ONLINE ))
             DrawValue(g);
            

            // All four GDI objects are released here. The single pen was recoloured for each pair
            // of edges above.
            background.Dispose();
            normalLine.Dispose();
            fontBrush.Dispose();
            nodeNoFont.Dispose();
        }

        //Draw the current value ,the in fb.
        public void DrawValue(Graphics g)
        {
            int fontHeight = GlobalParam.nodeHeight;

            if (currentValue.Length > 0)
            {
                // Construct the display font.
                System.Drawing.Font currentValueFont = new Font("Bold", fontHeight);
                System.Drawing.SolidBrush currentValueBrush = new SolidBrush(Color.Blue);

                //Creates a rectangle that defines the bounds for text and positions its right edge.
                //set the refered point to right of the string's .
                System.Drawing.StringFormat format = new StringFormat();
                format.Alignment = System.Drawing.StringAlignment.Far;

                // Any exception from building the rectangle or drawing is caught and ignored, so
                // the disposals below still run.
                try
                {
                    // Each character is allowed 8 pixels, and the right-aligned box ends 5 pixels
                    // left of the block. For "12.5", the width is 32 and the left edge is
                    // FBRect.Left - 37. The box's top is 8 pixels above the pin, and it is 16
                    // pixels high.
                    Rectangle boundedRectangle = new Rectangle(FBRect.Left - fontHeight * currentValue.Length - 5, GetPoint().Y - fontHeight,
                        fontHeight * currentValue.Length, fontHeight + GlobalParam.nodeHeight);

                    // Pass the rectangle and format to the DrawString method.
                    g.DrawString(currentValue, currentValueFont, currentValueBrush, boundedRectangle, format);
                }
                catch
                {
                }
                        // Dispose of the resources.
                        currentValueFont.Dispose();
                        currentValueBrush.Dispose();
                        format.Dispose();
            }
        }

        public void DrawTriangle(Graphics g)
        {
            // This draws an arrowhead just outside the block's left edge. With LinkPoint (100,74),
            // the base runs from (96,72) to (96,76) and the tip is at (99,74).
            Point triangleSideOne = new Point(LinkPoint().X - GlobalParam.nodeWidth / 2, LinkPoint().Y - GlobalParam.nodeWidth / 4);
            Point triangleSideTwo = new Point(LinkPoint().X - GlobalParam.nodeWidth / 2, LinkPoint().Y + GlobalParam.nodeWidth / 4);

            Pen blackLine = new Pen(Color.Black, 1);
            g.DrawLine(blackLine, triangleSideOne, triangleSideTwo);
            g.DrawLine(blackLine, triangleSideOne, new Point(LinkPoint().X - 1, LinkPoint().Y));
            g.DrawLine(blackLine, triangleSideTwo, new Point(LinkPoint().X - 1, LinkPoint().Y));
            blackLine.Dispose();
        }

        public Rectangle NodeRect()
        {
            Rectangle rect = new Rectangle(GetPoint().X, GetPoint().Y, GlobalParam.nodeWidth, GlobalParam.nodeHeight);
            return rect;
        }

        /// <summary>
        /// X is FBRect.X + 5 and Y is FBRect.Y + 20 + 16 × (NodeNo - 1). For a block at (100,50),
        /// pin 1 is at (105,70) and pin 2 is at (105,86).
        /// </summary>
        private Point GetPoint()
        {
            Point point = new Point();

            point.X = FBRect.X + GlobalParam.OffsetToLeftRightBorder;
            point.Y = FBRect.Y + GlobalParam.OffsetToTopBottomBorder + GlobalParam.OffsetToLeftRightBorder + (GlobalParam.nodeWidth * 2) * (NodeNo - 1);

            return point;
        }

        private Rectangle FontRect(int fontHeight, int CharNo)
        {
            return new Rectangle(GetPoint().X + GlobalParam.nodeWidth + GlobalParam.textOffsetToNode,
                GetPoint().Y, fontHeight * CharNo, fontHeight);
        }

        /// <summary>
        /// This is the point where a connection meets the pin: on the block's left edge, level with
        /// the middle of the pin. For pin 1 of a block at (100,50), it is (100,74).
        /// </summary>
        public Point LinkPoint()
        {
            Point point = new Point();
            point.X = FBRect.X;
            point.Y = GetPoint().Y + (GlobalParam.nodeHeight / 2);
            return point;
        }

        public bool PointInNode(Point point)
        {
            return this.NodeRect().Contains(point);
        }

        /// <summary>
        /// Loads CurStar.cur from the application folder on the first call while the point is over
        /// the pin, and keeps it in the cursor field for later calls.
        /// </summary>
        public System.Windows.Forms.Cursor GetCursor(Point point)
        {
            if (this.PointInNode(point))
            {
                string curentPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                curentPath += "CurStar.cur";
                // Only the first hover over the pin creates the cursor. Later calls return the
                // cached one.
                if (cursor == null)
                    cursor = new System.Windows.Forms.Cursor(curentPath);
                return cursor;
            }
            else
                return Cursors.Default;
        }
    }
}
