/*
 * Builds a window that hosts a DrawArea beside a list of block and shape type names, with a menu
 * for the area dialog, run mode and zoom. Pressing a list entry sets the area's active type. For
 * block types it then starts a drag that carries the type name as text. The menu handlers write
 * the mode or the scale back to the area and repaint it.
 */
using System;
using System.Windows.Forms;
using RenleVan;

namespace RenleVanExample
{
    /// <summary>
    /// Example host for the DrawArea: a toolbox of block and shape types, the canvas and a menu
    /// for the area dialog, the run mode and the zoom.
    /// </summary>
    public class MainForm : Form
    {
        private DrawArea drawArea;
        private ListBox toolBox;

        public MainForm()
        {
            this.Text = "RenleVan example";
            this.Size = new System.Drawing.Size(900, 600);

            drawArea = new DrawArea();
            drawArea.Dock = DockStyle.Fill;

            toolBox = new ListBox();
            toolBox.Dock = DockStyle.Left;
            toolBox.Width = 140;
            // The list shows the FBType names as they stand, so toolBox_MouseDown can turn a
            // picked entry back into the enum with Enum.Parse.
            toolBox.Items.AddRange(Enum.GetNames(typeof(GlobalParam.FBType)));
            toolBox.MouseDown += new MouseEventHandler(this.toolBox_MouseDown);

            ToolStripMenuItem areaMenu = new ToolStripMenuItem("Area...", null, new EventHandler(this.area_Click));
            ToolStripMenuItem modeMenu = new ToolStripMenuItem("Mode");
            foreach (string mode in Enum.GetNames(typeof(GlobalParam.RunMode)))
                modeMenu.DropDownItems.Add(mode, null, new EventHandler(this.mode_Click));
            ToolStripMenuItem zoomMenu = new ToolStripMenuItem("Zoom");
            foreach (string zoom in new string[] { "50%", "100%", "200%" })
                zoomMenu.DropDownItems.Add(zoom, null, new EventHandler(this.zoom_Click));
            MenuStrip menu = new MenuStrip();
            menu.Items.AddRange(new ToolStripItem[] { areaMenu, modeMenu, zoomMenu });

            // The Fill area is added first and the menu last. Windows Forms docks later-added
            // controls first, so the menu takes the top, the toolbox the left, and the area fills
            // the rest.
            this.Controls.Add(drawArea);
            this.Controls.Add(toolBox);
            this.Controls.Add(menu);
            this.MainMenuStrip = menu;
        }

        private void toolBox_MouseDown(object sender, MouseEventArgs e)
        {
            // IndexFromPoint gives -1 when the press falls below the last entry, and that case is
            // ignored.
            int index = toolBox.IndexFromPoint(e.Location);
            if (index < 0)
                return;
            string name = (string)toolBox.Items[index];
            GlobalParam.FBType type = (GlobalParam.FBType)Enum.Parse(typeof(GlobalParam.FBType), name);
            // The active type is set before DoDragDrop, which does not return until the drag ends.
            drawArea.ActivedFBType = type;
            // Block types come before the SHAPE_ types and POINTER; a shape is drawn by the next
            // press on the canvas instead.
            if (type < GlobalParam.FBType.SHAPE_RECTANGLE)
                toolBox.DoDragDrop(name, DragDropEffects.Copy);
        }

        private void area_Click(object sender, EventArgs e)
        {
            AreaPropertyFrm frm = new AreaPropertyFrm();
            frm.InitialDrawArea(drawArea);
            frm.ShowDialog(this);
        }

        private void mode_Click(object sender, EventArgs e)
        {
            // The item text is one of the RunMode names added in the constructor, so Parse
            // recovers the mode.
            drawArea.RunMode = (GlobalParam.RunMode)Enum.Parse(typeof(GlobalParam.RunMode), ((ToolStripItem)sender).Text);
            drawArea.Refresh();
        }

        private void zoom_Click(object sender, EventArgs e)
        {
            // For example, "200%" trims to "200" and divides to a scale of 2, while "50%" gives
            // 0.5.
            drawArea.M_Scalef = float.Parse(((ToolStripItem)sender).Text.TrimEnd('%')) / 100;
            drawArea.Refresh();
        }

        /// <summary>
        /// DoDragDrop needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
