/*
 * Provides the editing canvas, which holds an ObjList of blocks and shapes. Mouse events go to one
 * of two tools, chosen from the active block type. A drag-drop creates a block of the active type
 * at the scaled drop point, numbers it from GlobalParam.order, selects it and resets the active
 * type to POINTER. Painting applies the zoom scale and then draws the grid, the objects and three
 * overlays: the selection rectangle, the text-box outline and the connection line in progress.
 * Text shapes are edited in a RichTextBox that is placed on the canvas while editing and removed
 * again to write the text back. Keys select, paste, delete and nudge the selection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenleVan
{
    /// <summary>
    /// Drawing surface for function blocks and shapes.
    /// </summary>
    public partial class DrawArea : System.Windows.Forms.UserControl
    {
        #region Declaration of constructors and basic parameters
        private System.ComponentModel.Container components;

        /// <summary>
        /// activedFBType
        /// </summary>
        private GlobalParam.FBType activedFBType;

        /// <summary>
        /// tool array.   
        /// </summary>
        private Tool[] tools;

        /// <summary>
        /// netRectangle
        /// </summary>
        private System.Drawing.Rectangle netRectangle;

        /// <summary>
        /// richTextBoxRectangle
        /// </summary>
        private System.Drawing.Rectangle richTextBoxRectangle;

        /// <summary>
        /// drawNetRectangle
        /// </summary>
        private bool drawNetRectangle;

        /// <summary>
        /// drawRichTextBoxRectangle
        /// </summary>
        private bool drawRichTextBoxRectangle;

        /// <summary>
        /// runMode
        /// </summary>
        private GlobalParam.RunMode runMode;

        /// <summary>
        /// order list 
        /// </summary>
        private ArrayList orderList;

        /// <summary>
        /// drawLine
        /// </summary>
        private bool drawLine;

        /// <summary>
        /// connectStartPoint
        /// </summary>
        private Point connectStartPoint;

        /// <summary>
        /// connectEndPoint
        /// </summary>
        private Point connectEndPoint;

        /// <summary>
        /// objList
        /// </summary>
        private ObjList objList;

        /// <summary>
        /// startNodeType
        /// </summary>
        private GlobalParam.IO_Type startNodeType;

        /// <summary>
        /// m_RichTxtBox
        /// </summary>
        private System.Windows.Forms.RichTextBox m_RichTxtBox;

        /// <summary>
        /// recordedText
        /// </summary>
        private ShapeText recordedText;

        /// <summary>
        /// clipWidth
        /// </summary>
        private int clipWidth;

        /// <summary>
        /// clipHeight
        /// </summary>
        private int clipHeight;
        
        /// <summary>
        /// showGrid
        /// </summary>
        private bool showGrid;

        /// <summary>
        /// gridSize
        /// </summary>
        private Size gridSize;

        /// <summary>
        /// scale
        /// </summary>
        private float m_Scalef;

        /// <summary>
        /// Initial must run after InitializeComponent because it creates the object list and the
        /// tools that the wired event handlers use. A scale of 1 makes ScalePoint return its input
        /// unchanged until the zoom is set. The clip size of 5000 matches the AutoScrollMinSize set
        /// in InitializeComponent.
        /// </summary>
        public DrawArea()
        {
            InitializeComponent();
            Initial();
            M_Scalef = 1;
            AllowDrop = true;
            ClipWidth = 5000;
            ClipHeight = 5000;
            GridSize = new Size(8, 8);
        }

        #endregion
        #region dispose()
        protected override void Dispose( bool disposing )
        {
            if( disposing )
				if(components != null)
					components.Dispose();
			
			base.Dispose( disposing );
        }
        #endregion

        #region InitializeComponent()
        /// <summary>
        /// The rich text box is created here but not added to Controls. It is added only when text
        /// editing starts, in DrawArea_DoubleClick or AddRichTextBoxToDrawArea.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RichTxtBox = new System.Windows.Forms.RichTextBox();
            // 
            // m_RichTxtBox
            // 
            this.m_RichTxtBox.Font = new System.Drawing.Font("Arial", 12F);
            this.m_RichTxtBox.Location = new System.Drawing.Point(0, 0);
            this.m_RichTxtBox.Name = "m_RichTxtBox";
            this.m_RichTxtBox.TabIndex = 0;
            this.m_RichTxtBox.Text = "";
            this.m_RichTxtBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_RichTxtBox_KeyPress);
            // 
            // DrawArea
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(5000, 5000);
            this.BackColor = System.Drawing.Color.White;
            this.Name = "DrawArea";
            this.Size = new System.Drawing.Size(133, 133);
            this.Load += new System.EventHandler(this.DrawArea_Load);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DrawArea_DragEnter);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DrawArea_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawArea_Paint);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DrawArea_DragDrop);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DrawArea_KeyDown);
            this.DoubleClick += new System.EventHandler(this.DrawArea_DoubleClick);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawArea_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DrawArea_MouseDown);

        }
        #endregion

        #region Properties

        /// <summary>
        /// Holds the active block type. ToolType uses it to pick the tool, DrawArea_DragDrop uses
        /// it to pick which block to create, and CreateObjName uses it as the name prefix. A drop
        /// resets it to POINTER.
        /// </summary>
        public GlobalParam.FBType ActivedFBType
        {
            get{return this.activedFBType;}
            set{this.activedFBType = value;}
        }

        /// <summary>
        /// Initial creates this list. Within this control it is only stored and exposed.
        /// </summary>
        public ArrayList OrderList
        {
            get{return this.orderList;}
            set{this.orderList = value;}
        }

        /// <summary>
        /// Holds every object the canvas draws and edits. Paint delegates to it, and the key and
        /// double-click handlers work on its selection.
        /// </summary>
        public ObjList ObjList
        {
            get{return this.objList;}
            set{this.objList = value;}
        }

        /// <summary>
        /// DrawNetSelection outlines this rectangle only while DrawNetRectangle is true. Paint sets
        /// the page scale before that call, so the rectangle is in drawing coordinates.
        /// </summary>
        public Rectangle NetRectangle
        {
            get{return this.netRectangle;}
            set{this.netRectangle = value;}
        }

        public bool DrawNetRectangle
        {
            get{return this.drawNetRectangle;}
            set{this.drawNetRectangle = value;}
        }

        /// <summary>
        /// DrawRichTextBox outlines this rectangle only while DrawRichTextBoxRectangle is true. The
        /// outline is scaled in the same way.
        /// </summary>
        public Rectangle RichTextBoxRectangle
        {
            get{return this.richTextBoxRectangle;}
            set{this.richTextBoxRectangle = value;}
        }

        public bool DrawRichTextBoxRectangle
        {
            get{return this.drawRichTextBoxRectangle;}
            set{this.drawRichTextBoxRectangle = value;}
        }

        /// <summary>
        /// While this is true, DrawNetLine routes a wire from ConnectStartPoint to ConnectEndPoint
        /// on every paint.
        /// </summary>
        public bool DrawLine 
        {
            get{return this.drawLine;}
            set{this.drawLine = value;}
        }

        public Point ConnectStartPoint
        {
            get{return connectStartPoint;}
            set{this.connectStartPoint = value;}
        }

        public Point ConnectEndPoint
        {
            get{return this.connectEndPoint;}
            set{this.connectEndPoint = value;}
        }

        /// <summary>
        /// Decides which way DrawNetLine routes the wire. OUTPUT leaves the start point toward the
        /// right; any other value leaves it toward the left.
        /// </summary>
        public GlobalParam.IO_Type StartNodeType
        {
            get{return this.startNodeType;}
            set{this.startNodeType = value;}
        }

        /// <summary>
        /// Initial sets this to EDIT. Dropping blocks and the copy, paste, delete and nudge keys
        /// work only in EDIT.
        /// </summary>
        public GlobalParam.RunMode RunMode
        {
            get{return this.runMode;}
            set{this.runMode = value;}
        }

        /// <summary>
        /// The text shape being edited. RemoveRichTextBoxFromDrawArea finds the shape to update by
        /// comparing IDs with this one, so it must be set before that call whenever the list holds
        /// any text shape.
        /// </summary>
        public ShapeText RecordedText
        {
            get{return this.recordedText;}
            set{this.recordedText = value;}
        }

        /// <summary>
        /// The constructor sets ClipHeight and ClipWidth to 5000. Within this control they are only
        /// stored.
        /// </summary>
        public int ClipHeight
        {
            get{return this.clipHeight;}
            set{this.clipHeight = value;}
        }

        public int ClipWidth
        {
            get{return this.clipWidth;}
            set{this.clipWidth = value;}
        }

        /// <summary>
        /// When true, Paint draws a dot grid with GridSize spacing over the client rectangle.
        /// </summary>
        public bool ShowGrid
        {
            get{return this.showGrid;}
            set{this.showGrid = value;}
        }

        public Size GridSize
        {
            get{return this.gridSize;}
            set{this.gridSize = value;}
        }

        /// <summary>
        /// The zoom factor used as PageScale by both Paint and ScalePoint, so drawing and hit
        /// points use the same scale.
        /// </summary>
        public float M_Scalef
        {
            get{return this.m_Scalef;}
            set{this.m_Scalef = value;}
        }

        #endregion

        #region Methods

        #region public method
        /// <summary>
        /// ToolType
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private int ToolType(MouseEventArgs e)
        {
            // Returns 1 for the four SHAPE_ types and 0 for every other type. The result indexes
            // tools, where slot 1 is ToolShape and slot 0 is ToolPointer, as Initial builds them.
            if(activedFBType == GlobalParam.FBType.SHAPE_RECTANGLE || 
                activedFBType == GlobalParam.FBType.SHAPE_LINE ||
                activedFBType == GlobalParam.FBType.SHAPE_ELLIPSE ||
                activedFBType == GlobalParam.FBType.SHAPE_TEXT)
                return 1;
            else
                return 0;
        }//end of ToolType()

        /// <summary>
        /// ScalePoint: maps a point in control pixels to drawing coordinates, the inverse of the
        /// page scale that DrawArea_Paint sets.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public Point[] ScalePoint(Point p)
        {
            // Device-to-page conversion divides by the scale. With M_Scalef 2, the control point
            // (200,100) becomes (100,50). A Graphics object is created and disposed on each call,
            // and callers read element 0 of the array.
            Point[] points = new Point[]{p};
            Graphics g = this.CreateGraphics();
            g.PageUnit = GraphicsUnit.Pixel;
            g.PageScale = M_Scalef;
            g.TransformPoints(System.Drawing.Drawing2D.CoordinateSpace.Page,System.Drawing.Drawing2D.CoordinateSpace.Device,points);
            g.Dispose();
            return points;
        }//end of ScalePoint()

        #endregion

        #region Event Handler

        private void DrawArea_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The page scale is set before any drawing, so the objects and all overlays use the
            // zoomed coordinates. Later calls paint on top of earlier ones: background, grid,
            // objects, selection rectangle, text-box outline and then the connection line.
            e.Graphics.PageUnit = GraphicsUnit.Pixel;
            e.Graphics.PageScale = M_Scalef;

            SolidBrush backBrush = new SolidBrush(Color.White);
            Pen pen = new Pen(Color.Black,1);

            e.Graphics.FillRectangle(backBrush,this.ClientRectangle);

            if(ShowGrid)
            {
                ControlPaint.DrawGrid(e.Graphics,this.ClientRectangle,this.gridSize,this.BackColor);
            }

            if(this.objList != null)
            {
                this.ObjList.Draw(e.Graphics,this);
            }

            DrawNetSelection(e.Graphics);

            DrawRichTextBox(e.Graphics);

            DrawNetLine(e.Graphics);

            backBrush.Dispose();
            pen.Dispose();
        }

        private void DrawArea_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A left click while the editor is open first writes its text back to the recorded
            // shape and removes it, and only then does the tool get the click.
            if(e.Button.Equals(MouseButtons.Left) 
                && this.Controls.Contains(m_RichTxtBox))
            {
                this.RemoveRichTextBoxFromDrawArea();
            }

            tools[ToolType(e)].OnMouseDown(this,e);

        }

        private void DrawArea_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Moves with the left button or with no button reach the tool. A move with any other
            // button only resets the cursor.
            if(e.Button.Equals(MouseButtons.Left)  
                || e.Button.Equals(MouseButtons.None))
            {
                tools[ToolType(e)].OnMouseMove(this,e);
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void DrawArea_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only a left-button release ends a tool action.
            if(e.Button.Equals(MouseButtons.Left))
            {
                tools[ToolType(e)].OnMouseUp(this,e);
            }
        }

        private void DrawArea_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only text data is accepted for a drop. DrawArea_DragDrop never reads the dropped
            // data and builds the block from activedFBType instead.
            if (e.Data.GetDataPresent(DataFormats.Text))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void DrawArea_DoubleClick(object sender, System.EventArgs e)
        {
            // The selection index i stays valid because the loop exits right after the selection
            // is cleared.
            int count = objList.SelectionCount;
            // The loop walks backwards and stops at the first text shape found, since the
            // UnselectAll that opens its editor empties the selection.
            for(int i=count-1;i>=0;i--)
            {
                DrawObject f = objList.GetSelectedObject(i);
                if(f.ObjectType == GlobalParam.ObjectType.ShapeText)
                {
                    ShapeText text = (ShapeText)f;
                    RecordedText = text;
                    objList.UnselectAll();

                    // The editor takes the shape's rectangle, so on screen it covers the text it
                    // replaces.
                    m_RichTxtBox.Size = new Size(f.FBRect.Width,f.FBRect.Height);
                    m_RichTxtBox.Location = new Point(text.FBRect.X,text.FBRect.Y);
                    m_RichTxtBox.Text = text.CurText;
                    this.Controls.Add(m_RichTxtBox);
                    break;
                }
            }
        }

        private void DrawArea_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only drop items in edit mode
            if(this.RunMode == GlobalParam.RunMode.EDIT)
            {
                // DragEventArgs gives the drop point in screen coordinates.
                Point p = new Point(e.X,e.Y);
                // The drop point is converted from screen to client coordinates first and then
                // scaled to drawing coordinates.
                p = this.PointToClient(p);
                p = ScalePoint(p)[0];
                // Every case runs the same steps. The block is built while activedFBType still
                // matches it, so CreateObjName gives it that type's prefix. All other objects are
                // unselected, the block is added, the global counter is raised and its value
                // becomes the block's ExecuteOrder, and the new block is selected. For example,
                // with order at 3 the next block gets 4. A type with no case creates nothing.
                switch(activedFBType)
                {
                    case GlobalParam.FBType.AND:
                        AND_FB and_FB = new AND_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(and_FB);
                        GlobalParam.order++;
                        and_FB.ExecuteOrder = GlobalParam.order;
                        and_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.OR:
                        OR_FB or_FB = new OR_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(or_FB);
                        GlobalParam.order++;
                        or_FB.ExecuteOrder = GlobalParam.order;
                        or_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.ACT:
                        ACT_FB act_FB = new ACT_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(act_FB);
                        GlobalParam.order++;
                        act_FB.ExecuteOrder = GlobalParam.order;
                        act_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.BFI:
                        BFI_FB bfi_FB = new BFI_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(bfi_FB);
                        GlobalParam.order++;
                        bfi_FB.ExecuteOrder = GlobalParam.order;
                        bfi_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.BFO:
                        BFO_FB bfo_FB = new BFO_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(bfo_FB);
                        GlobalParam.order++;
                        bfo_FB.ExecuteOrder = GlobalParam.order;
                        bfo_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.CMP:
                        CMP_FB cmp_FB = new CMP_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(cmp_FB);
                        GlobalParam.order++;
                        cmp_FB.ExecuteOrder = GlobalParam.order;
                        cmp_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.CND:
                        CND_FB cnd_FB = new CND_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(cnd_FB);
                        GlobalParam.order++;
                        cnd_FB.ExecuteOrder = GlobalParam.order;
                        cnd_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.OND:
                        OND_FB ond_FB = new OND_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(ond_FB);
                        GlobalParam.order++;
                        ond_FB.ExecuteOrder = GlobalParam.order;
                        ond_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.OFD:
                        OFD_FB ofd_FB = new OFD_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(ofd_FB);
                        GlobalParam.order++;
                        ofd_FB.ExecuteOrder = GlobalParam.order;
                        ofd_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.RS:
                        RS_FB rs_FB = new RS_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(rs_FB);
                        GlobalParam.order++;
                        rs_FB.ExecuteOrder = GlobalParam.order;
                        rs_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.SR:
                        SR_FB sr_FB = new SR_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(sr_FB);
                        GlobalParam.order++;
                        sr_FB.ExecuteOrder = GlobalParam.order;
                        sr_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.TP:
                        TP_FB tp_FB = new TP_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(tp_FB);
                        GlobalParam.order++;
                        tp_FB.ExecuteOrder = GlobalParam.order;
                        tp_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.PEG:
                        PEG_FB peg_FB = new PEG_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(peg_FB);
                        GlobalParam.order++;
                        peg_FB.ExecuteOrder = GlobalParam.order;
                        peg_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.NEG:
                        NEG_FB neg_FB = new NEG_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(neg_FB);
                        GlobalParam.order++;
                        neg_FB.ExecuteOrder = GlobalParam.order;
                        neg_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.DI:
                        DI_FB di_FB = new DI_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(di_FB);
                        GlobalParam.order++;
                        di_FB.ExecuteOrder = GlobalParam.order;
                        di_FB.Selected = true;
                        break;

                    case GlobalParam.FBType.DO:
                        DO_FB do_FB = new DO_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(do_FB);
                        GlobalParam.order++;
                        do_FB.ExecuteOrder = GlobalParam.order;
                        do_FB.Selected = true;
                        break;

                    case GlobalParam.FBType.DINPARAM:
                        DINPARAM_FB dinparam_FB = new DINPARAM_FB(p, this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(dinparam_FB);
                        GlobalParam.order++;
                        dinparam_FB.ExecuteOrder = GlobalParam.order;
                        dinparam_FB.Selected = true;
                        break;

                    case GlobalParam.FBType.DOUTPARAM:
                        DOUTPARAM_FB doutparam_FB = new DOUTPARAM_FB(p, this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(doutparam_FB);
                        GlobalParam.order++;
                        doutparam_FB.ExecuteOrder = GlobalParam.order;
                        doutparam_FB.Selected = true;
                        break;

                    case GlobalParam.FBType.AINPARAM:
                        AINPARAM_FB ainparam_FB = new AINPARAM_FB(p, this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(ainparam_FB);
                        GlobalParam.order++;
                        ainparam_FB.ExecuteOrder = GlobalParam.order;
                        ainparam_FB.Selected = true;
                        break;

                    case GlobalParam.FBType.AOUTPARAM:
                        AOUTPARAM_FB aoutparam_FB = new AOUTPARAM_FB(p, this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(aoutparam_FB);
                        GlobalParam.order++;
                        aoutparam_FB.ExecuteOrder = GlobalParam.order;
                        aoutparam_FB.Selected = true;
                        break;

                    case GlobalParam.FBType.ADD:
                        ADD_FB add_FB = new ADD_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(add_FB);
                        GlobalParam.order++;
                        add_FB.ExecuteOrder = GlobalParam.order;
                        add_FB.Selected = true;
                        break;

                    case GlobalParam.FBType.SUB:
                        SUB_FB sub_FB = new SUB_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(sub_FB);
                        GlobalParam.order++;
                        sub_FB.ExecuteOrder = GlobalParam.order;
                        sub_FB.Selected = true;
                        break;

                    case GlobalParam.FBType.MUL:
                        MUL_FB mul_FB = new MUL_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(mul_FB);
                        GlobalParam.order++;
                        mul_FB.ExecuteOrder = GlobalParam.order;
                        mul_FB.Selected = true;
                        break;

                    case GlobalParam.FBType.DIV:
                        DIV_FB div_FB = new DIV_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(div_FB);
                        GlobalParam.order++;
                        div_FB.ExecuteOrder = GlobalParam.order;
                        div_FB.Selected = true;
                        break;

                    case GlobalParam.FBType.AI:
                        AI_FB ai_FB = new AI_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(ai_FB);
                        GlobalParam.order++;
                        ai_FB.ExecuteOrder = GlobalParam.order;
                        ai_FB.Selected = true;
                        break;

                    case GlobalParam.FBType.AO:
                        AO_FB ao_FB = new AO_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(ao_FB);
                        GlobalParam.order++;
                        ao_FB.ExecuteOrder = GlobalParam.order;
                        ao_FB.Selected = true;
                        break;
                    case GlobalParam.FBType.NOT:
                        NOT_FB not_FB = new NOT_FB(p,this);
                        this.objList.UnselectAll();
                        this.objList.AddObject(not_FB);
                        GlobalParam.order++;
                        not_FB.ExecuteOrder = GlobalParam.order;
                        not_FB.Selected = true;
                        break;
                }
                // Resetting to POINTER sends later mouse events to the pointer tool. It happens
                // even when no block was created.
                activedFBType = GlobalParam.FBType.POINTER;
                this.Refresh();
            }
        }

        private void m_RichTxtBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter only repaints the editor, and the character is left for the box to handle.
            // Escape writes the text back to the shape and closes the editor.
            switch(e.KeyChar)
            {
                case (char)Keys.Enter: //Enter Key
                    this.m_RichTxtBox.Refresh();
                    break;
                case (char)Keys.Escape: //ESC Key
                    RemoveRichTextBoxFromDrawArea();
                    break;
            }
        }

        private void DrawArea_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl+A selects everything in either run mode.
            if(e.Control && e.KeyCode == Keys.A)
            {
                this.objList.SelectAll();
                this.Refresh();
            }

            // Copy, paste, delete and nudging need EDIT mode.
            if(this.RunMode == GlobalParam.RunMode.EDIT)
            {
                // Ctrl+C only repaints here. Ctrl+V calls ObjList.Clone with this control and then
                // repaints.
                if(e.Control && e.KeyCode == Keys.C)
                {
                    this.Refresh();
                }

                if(e.Control && e.KeyCode == Keys.V)
                {
                    this.ObjList.Clone(this);
                    this.Refresh();
                }

                if(e.KeyCode == Keys.Delete)
                {
                    this.ObjList.DeleteSelection();
                    this.Refresh();
                }

                // W/A/S/D nudge the selection by one unit; with a modifier held they don't.
                switch(e.KeyData)
                {//move selection by keyboard
                    case Keys.S:
                        MoveDown();
                        break;
                    case Keys.W:
                        MoveUp();
                        break;
                    case Keys.A:
                        MoveLeft();
                        break;
                    case Keys.D:
                        MoveRight();
                        break;  
                }
                // In EDIT mode every key press ends with a repaint, even a key that is not
                // handled.
                this.Refresh();
            }
        }

        #endregion

        #region richTxtBox related

        public void AddRichTextBoxToDrawArea(Rectangle rect)
        {
            // Clearing first means a new text starts empty. Unlike the double-click path, this
            // method does not set RecordedText.
            m_RichTxtBox.Clear();
            m_RichTxtBox.Location = new Point(rect.X,rect.Y);
            m_RichTxtBox.Size = new Size(rect.Width,rect.Height);
            this.Controls.Add(this.m_RichTxtBox);
            // The editor takes the focus once it is on the canvas, so typed keys go into it.
            m_RichTxtBox.Focus();
        }//end of AddRichTextBoxToDrawArea()

        public void RemoveRichTextBoxFromDrawArea()
        {
            // Every object is scanned, and each text shape whose ID matches RecordedText gets the
            // editor's text and bounds. The editor is removed from Controls only when a match is
            // found; otherwise it stays on the canvas.
            int count = objList.Count();
            for(int i=0;i<count;i++)
            {
                DrawObject f = objList[i];
                if(f.ObjectType == GlobalParam.ObjectType.ShapeText)
                {
                    ShapeText text = (ShapeText)f;
                    if(text.ID == RecordedText.ID)
                    {
                        text.CurText = this.m_RichTxtBox.Text;
                        text.FBRect = new Rectangle(m_RichTxtBox.Location.X,m_RichTxtBox.Location.Y,m_RichTxtBox.Width,m_RichTxtBox.Height);
                        m_RichTxtBox.Refresh();
                        this.Controls.Remove(m_RichTxtBox);
                    }
                }
            }
        }//end of RemoveRichTextBoxFromDrawArea()

        public string GetRichText()
        {
            // Returns the editor's current text, whether or not the editor is shown.
            return this.m_RichTxtBox.Text;
        }//end of GetRichText()

        public Rectangle GetRichTextBoxShape()
        {
            // Returns the editor's bounds in control pixels, built from Left, Top, Width and
            // Height.
            return new Rectangle(m_RichTxtBox.Left,m_RichTxtBox.Top,m_RichTxtBox.Width,m_RichTxtBox.Height);
        }//end of GetRichTextBoxShape()

        #endregion
        #region other methods

        protected void Initial()
        {
            // ObjList and orderList are created here, so every handler can assume they are
            // non-null once the constructor has run.
            this.ObjList = new ObjList();

            this.orderList = new ArrayList();

            // These control styles make the control paint itself in WM_PAINT through an off-screen
            // buffer, which avoids flicker from the full-surface fill in Paint.
            this.SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer,true);

            // The order matters: the value ToolType returns is the index into this array.
            tools = new Tool[2];
            ActivedFBType = GlobalParam.FBType.POINTER;
            tools[0] = new ToolPointer();
            tools[1] = new ToolShape();

            runMode = GlobalParam.RunMode.EDIT;
        }//end of Initial()

        /// <summary>
        /// CreateObjName
        /// </summary>
        /// <returns></returns>
        public string CreateObjName()
        {
            // The list is searched again from the start after each name found in use, so the
            // lowest free number is returned whatever the list order.
            int n = 1;
            // Setting i to -1 restarts the scan after each clash. With DIV1 and DIV2 in the list,
            // n goes from 1 to 2 to 3 and the result is DIV3. With only DIV2, the result is DIV1.
            // An empty list gives prefix plus 1.
            for(int i=0;i<=this.ObjList.Count()-1;i++)
            {
                if(this.ObjList[i].ObjName == ActivedFBType.ToString()+n.ToString())
                {
                    n++;
                    i = -1;
                }
            }
            return ActivedFBType.ToString()+n.ToString();
        }//end of CreateObjName()

        /// <summary>
        /// DrawRichTextBox
        /// </summary>
        /// <param name="g"></param>
        public void DrawRichTextBox(Graphics g)
        {	
            // ControlPaint draws a dotted focus rectangle in black over a transparent background.
            if(DrawRichTextBoxRectangle)
                ControlPaint.DrawFocusRectangle(g,RichTextBoxRectangle,Color.Black,Color.Transparent);
        }//end of DrawRichTextBox()

        /// <summary>
        /// DrawNetSelection
        /// </summary>
        /// <param name="g"></param>
        public void DrawNetSelection(Graphics g)
        {	
            if(DrawNetRectangle)
                ControlPaint.DrawFocusRectangle(g,NetRectangle,Color.Black,Color.Transparent);
        }//end of DrawNetSelection()

        /// <summary>
        /// DrawNetLine
        /// </summary>
        /// <param name="g"></param>
        public void DrawNetLine(Graphics g)
        {
            if(DrawLine)
            {
                Pen pen = new Pen(Color.Black,1);

                // An OUTPUT start leaves rightward. If the end point lies further right, the wire
                // turns once at the middle x, for example (100,50)→(150,50)→(150,80)→(200,80).
                // Otherwise it steps 15 right of the start, runs to the middle y, crosses to 15
                // left of the end and enters from the left, for example
                // (200,50)→(215,50)→(215,70)→(85,70)→(85,90)→(100,90).
                if(StartNodeType == GlobalParam.IO_Type.OUTPUT)
                {
                    if(connectStartPoint.X < connectEndPoint.X)
                    {
                        int mid = (connectStartPoint.X + connectEndPoint.X)/2;

                        g.DrawLine(pen,connectStartPoint,new Point(mid,connectStartPoint.Y));
                        g.DrawLine(pen,new Point(mid,connectStartPoint.Y),new Point(mid,connectEndPoint.Y));
                        g.DrawLine(pen,new Point(mid,connectEndPoint.Y),new Point(connectEndPoint.X,connectEndPoint.Y));
                    }
                    else
                    {
                        int mid = (connectStartPoint.Y + connectEndPoint.Y)/2;

                        g.DrawLine(pen,connectStartPoint,new Point(connectStartPoint.X+15,connectStartPoint.Y));
                        g.DrawLine(pen,new Point(connectStartPoint.X+15,connectStartPoint.Y),new Point(connectStartPoint.X+15,mid));
                        g.DrawLine(pen,new Point(connectStartPoint.X+15,mid),new Point(connectEndPoint.X-15,mid));
                        g.DrawLine(pen,new Point(connectEndPoint.X-15,mid),new Point(connectEndPoint.X-15,connectEndPoint.Y));
                        g.DrawLine(pen,new Point(connectEndPoint.X-15,connectEndPoint.Y),connectEndPoint);
                    }
                }
                else // start node is input node
                {
                    // An input start mirrors the output case. The simple three-segment route
                    // applies when the end point is to the left, and the detour offsets of 15
                    // leave leftward from the start and enter the end from the right.
                    if(connectStartPoint.X > connectEndPoint.X)
                    {
                        int mid = (connectStartPoint.X + connectEndPoint.X)/2;

                        g.DrawLine(pen,connectStartPoint,new Point(mid,connectStartPoint.Y));
                        g.DrawLine(pen,new Point(mid,connectStartPoint.Y),new Point(mid,connectEndPoint.Y));
                        g.DrawLine(pen,new Point(mid,connectEndPoint.Y),new Point(connectEndPoint.X,connectEndPoint.Y));
                    }
                    else
                    {
                        int mid = (connectStartPoint.Y + connectEndPoint.Y)/2;

                        g.DrawLine(pen,connectStartPoint,new Point(connectStartPoint.X-15,connectStartPoint.Y));
                        g.DrawLine(pen,new Point(connectStartPoint.X-15,connectStartPoint.Y),new Point(connectStartPoint.X-15,mid));
                        g.DrawLine(pen,new Point(connectStartPoint.X-15,mid),new Point(connectEndPoint.X+15,mid));
                        g.DrawLine(pen,new Point(connectEndPoint.X+15,mid),new Point(connectEndPoint.X+15,connectEndPoint.Y));
                        g.DrawLine(pen,new Point(connectEndPoint.X+15,connectEndPoint.Y),connectEndPoint);
                    }
                }
                // The pen is created only when a line is drawn, and it is disposed here on that
                // same path.
                pen.Dispose();
            }
        }//end of DrawNetLine()

        public void MoveDown()
        {
            // Each selected object moves by one drawing unit. KeyDown repaints again after this
            // method's own Refresh.
            int dx = 0, dy = 1;

            int count = this.ObjList.SelectionCount;
            for(int i=count-1;i>=0;i--)
                this.ObjList.GetSelectedObject(i).Move(dx,dy);
            
            this.Refresh();
        }

        public void MoveUp()
        {
            int dx = 0, dy = -1;

            int count = this.ObjList.SelectionCount;
            for(int i=count-1;i>=0;i--)
                this.ObjList.GetSelectedObject(i).Move(dx,dy);
            
            this.Refresh();
        }

        public void MoveLeft()
        {
            int dx = -1, dy = 0;

            int count = this.ObjList.SelectionCount;
            for(int i=count-1;i>=0;i--)
                this.ObjList.GetSelectedObject(i).Move(dx,dy);
            
            this.Refresh();
        }

        public void MoveRight()
        {
            int dx = 1, dy = 0;

            int count = this.ObjList.SelectionCount;
            for(int i=count-1;i>=0;i--)
                this.ObjList.GetSelectedObject(i).Move(dx,dy);
            
            this.Refresh();
        }
        
        #endregion
        #endregion

        private void DrawArea_Load(object sender, System.EventArgs e)
        {
        
        }

    }
}
