using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RenleVan;
using Xunit;

// GlobalParam.order is static and Windows Forms wants one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenleVan.Tests
{
    /// <summary>
    /// Test-only DrawArea driven as a user drives it: every input goes through the protected On*
    /// methods, which raise the events InitializeComponent wires, and is followed by a paint, as
    /// Refresh gives on screen.
    /// </summary>
    public class TestArea : DrawArea
    {
        static TestArea()
        {
            // Under Mono, xunit's test domain has an ApplicationBase without the trailing slash
            // that a program's folder has and the cursor paths (ApplicationBase + file) expect;
            // Mono keeps the domain's own setup behind getSetup.
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetMethod("getSetup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(AppDomain.CurrentDomain, null);
            if (!setup.ApplicationBase.EndsWith("/"))
                setup.ApplicationBase += "/";
        }

        public TestArea()
        {
            GlobalParam.order = 0;
            Size = new Size(600, 400);
        }

        public Bitmap PaintBitmap()
        {
            Bitmap bitmap = new Bitmap(Width, Height);
            using (Graphics g = Graphics.FromImage(bitmap))
                OnPaint(new PaintEventArgs(g, ClientRectangle));
            return bitmap;
        }

        private void Repaint()
        {
            PaintBitmap().Dispose();
        }

        public void Drop(GlobalParam.FBType type, int x, int y)
        {
            ActivedFBType = type;
            Point screen = PointToScreen(new Point(x, y));
            OnDragDrop(new DragEventArgs(new DataObject(DataFormats.Text, type.ToString()), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
            Repaint();
        }

        public void Down(int x, int y)
        {
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Repaint();
        }

        public void MoveTo(int x, int y, MouseButtons button = MouseButtons.Left)
        {
            OnMouseMove(new MouseEventArgs(button, 0, x, y, 0));
            Repaint();
        }

        public void Up(int x, int y)
        {
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Repaint();
        }

        public void Drag(int x1, int y1, int x2, int y2)
        {
            Down(x1, y1);
            MoveTo(x2, y2);
            Up(x2, y2);
        }

        public void Key(Keys keys)
        {
            OnKeyDown(new KeyEventArgs(keys));
            Repaint();
        }

        public void DoubleClickAt(int x, int y)
        {
            Down(x, y);
            Up(x, y);
            OnDoubleClick(EventArgs.Empty);
            Repaint();
        }

        public T Find<T>(Predicate<T> match) where T : DrawObject
        {
            for (int i = 0; i < ObjList.Count(); i++)
                if (ObjList[i] is T && match((T)ObjList[i]))
                    return (T)ObjList[i];
            return null;
        }

        public FBObject Block(string name)
        {
            return Find<FBObject>(fb => fb.ObjName == name);
        }
    }
}
