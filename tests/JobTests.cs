/*
 * These xunit tests drive a fresh TestArea as a user would, then assert on ObjList, block
 * geometry, pin links, wires and the area's settings. Coordinates come from the pin layout in the
 * class comment. For example, a drag from (x+91, y+24) on one AND to (x+9, y+24) on another draws
 * a wire. BluePixels renders the area to a bitmap and counts strongly blue pixels, which lets the
 * online test detect drawing by colour alone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RenleVan;
using Xunit;

namespace RenleVan.Tests
{
    /// <summary>
    /// One test a job, through DrawArea's own handlers. An AND dropped at (x,y) spans 100x64; its
    /// input pins sit at (x+9, y+24) and (x+9, y+40), its output pin at (x+91, y+24).
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void DropPlacesNamedOrderedSelectedBlock()
        {
            TestArea area = new TestArea();
            // With the default tool, the drop yields AND1 at the drop point with order 1,
            // selected, and the tool resets to POINTER.
            area.Drop(GlobalParam.FBType.AND, 100, 100);

            FBObject fb = (FBObject)area.ObjList[0];
            Assert.Equal("AND1", fb.ObjName);
            Assert.Equal(new Point(100, 100), fb.FBRect.Location);
            Assert.Equal(1, fb.ExecuteOrder);
            Assert.True(fb.Selected);
            Assert.Equal(GlobalParam.FBType.POINTER, area.ActivedFBType);

            // The PID drop at (300,100) is expected to leave the list at one object.
            area.Drop(GlobalParam.FBType.PID, 300, 100);
            Assert.Equal(1, area.ObjList.Count());
        }

        [Fact]
        public void WireJoinsPinsEitherWayAndRefusesAWiredInput()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.AND, 50, 50);
            area.Drop(GlobalParam.FBType.AND, 250, 150);
            area.Drop(GlobalParam.FBType.AND, 50, 250);
            FBObject a = area.Block("AND1"), b = area.Block("AND2"), c = area.Block("AND3");

            // This drag runs from AND1's output at (141,74) to AND2's first input at (259,174).
            // The input then counts as linked and the output counts one connection.
            area.Drag(141, 74, 259, 174);
            Connection wire = area.Find<Connection>(w => true);
            Assert.Same(a, wire.AttachFromFB);
            Assert.Same(b, wire.AttachToFB);
            Assert.True(((InNodeObject)b.InNodeList[0]).Linked);
            Assert.Equal(1, ((OutNodeObject)a.OutNodeList[0]).ConnectionCount);

            // Drawn backward, from AND2's second input at (259,190) to the same output, which then
            // counts two connections.
            area.Drag(259, 190, 141, 74);
            Assert.True(((InNodeObject)b.InNodeList[1]).Linked);
            Assert.Equal(2, ((OutNodeObject)a.OutNodeList[0]).ConnectionCount);

            // The refusal is a modal message box: close it once its loop is idle.
            EventHandler closeBox = delegate
            {
                foreach (Form form in Application.OpenForms)
                    if (form.Modal)
                    {
                        form.Close();
                        break;
                    }
            };
            // The handler is removed in finally so that it cannot close a modal form raised later
            // in the same process.
            Application.Idle += closeBox;
            try
            {
                // AND3's output at (141,274) targets AND2's first input, which is already wired.
                // The list must stay at three blocks and two wires, and AND3's output must count
                // none.
                area.Drag(141, 274, 259, 174);
            }
            finally
            {
                Application.Idle -= closeBox;
            }
            Assert.Equal(0, ((OutNodeObject)c.OutNodeList[0]).ConnectionCount);
            Assert.Equal(5, area.ObjList.Count());
        }

        [Fact]
        public void DragMovesBlockAndRubberBandSelects()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.AND, 100, 100);
            area.Drop(GlobalParam.FBType.AND, 300, 100);

            // The press at (150,140) is inside AND1, so dragging it by (20,20) moves the block
            // from (100,100) to (120,120).
            area.Drag(150, 140, 170, 160);
            Assert.Equal(new Point(120, 120), area.Block("AND1").FBRect.Location);

            // Starting from empty space at (20,20), the band to (500,300) covers AND1 at
            // (120,120)-(220,184) and AND2 at (300,100)-(400,164).
            area.Drag(20, 20, 500, 300);
            Assert.Equal(2, area.ObjList.SelectionCount);
        }

        [Fact]
        public void HandleResizesBlockWithinWidthLimits()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.AND, 100, 100);
            FBObject fb = (FBObject)area.ObjList[0];

            // (200,164) is the bottom-right corner of the AND at (100,100), so dragging it 60
            // right widens 100 to 160.
            area.Drag(200, 164, 260, 164);
            Assert.Equal(160, fb.FBRect.Width);

            // A further 140 from the new corner is expected to leave the width at 160.
            area.Drag(260, 164, 400, 164);
            Assert.Equal(160, fb.FBRect.Width);
        }

        [Fact]
        public void DragMovesMiddleSegmentOfSelectedWire()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.AND, 50, 50);
            area.Drop(GlobalParam.FBType.AND, 250, 150);
            area.Drag(141, 74, 259, 174);
            Connection wire = area.Find<Connection>(w => true);
            // The middle segment sits halfway between the pins: (141 + 259) / 2 = 200.
            Assert.Equal(200, wire.Mid0);

            // A click at (200,120), on the segment between y 74 and 174, selects the wire first;
            // the drag then shifts Mid0 by 20.
            area.Down(200, 120);
            area.Up(200, 120);
            area.Drag(200, 120, 220, 120);
            Assert.Equal(220, wire.Mid0);
        }

        [Fact]
        public void DeleteRemovesBlockWireAndClosesOrderGap()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.AND, 50, 50);
            area.Drop(GlobalParam.FBType.AND, 250, 150);
            area.Drag(141, 74, 259, 174);
            FBObject b = area.Block("AND2");

            // A click inside AND1 selects it. Delete removes it and its wire, AND2 moves up to
            // order 1, and its input becomes unlinked.
            area.Down(100, 100);
            area.Up(100, 100);
            area.Key(Keys.Delete);

            Assert.Equal(1, area.ObjList.Count());
            Assert.Same(b, area.ObjList[0]);
            Assert.Equal(1, b.ExecuteOrder);
            Assert.False(((InNodeObject)b.InNodeList[0]).Linked);
        }

        [Fact]
        public void ShapeToolDrawsShapesSpanningTheDrag()
        {
            TestArea area = new TestArea();
            foreach (GlobalParam.FBType type in new GlobalParam.FBType[] { GlobalParam.FBType.SHAPE_RECTANGLE, GlobalParam.FBType.SHAPE_ELLIPSE, GlobalParam.FBType.SHAPE_LINE })
            {
                area.ActivedFBType = type;
                // Each shape tool draws over the drag from (100,100) to (200,180), giving bounds
                // of 100 by 80, and the tool returns to POINTER.
                area.Drag(100, 100, 200, 180);
                Assert.Equal(GlobalParam.FBType.POINTER, area.ActivedFBType);
            }

            Assert.Equal(new Rectangle(100, 100, 100, 80), area.Find<ShapeRectangle>(s => s.ObjectType == GlobalParam.ObjectType.ShapeRectangle).FBRect);
            Assert.Equal(new Rectangle(100, 100, 100, 80), area.Find<ShapeEllipse>(s => true).FBRect);
            ShapeLine line = area.Find<ShapeLine>(s => true);
            // The line keeps the drag's exact end points rather than a bounding box.
            Assert.Equal(new Point(100, 100), line.StartPoint);
            Assert.Equal(new Point(200, 180), line.EndPoint);
        }

        [Fact]
        public void TextNoteIsWrittenAndReopenedByDoubleClick()
        {
            TestArea area = new TestArea();
            area.ActivedFBType = GlobalParam.FBType.SHAPE_TEXT;
            // A text drag opens one editor control on the area, and setting its Text stands in for
            // typing.
            area.Drag(100, 100, 250, 150);
            Assert.Single(area.Controls);
            area.Controls[0].Text = "note";

            // Clicking empty space closes the editor and stores its text in the ShapeText.
            area.Down(400, 300);
            area.Up(400, 300);
            Assert.Empty(area.Controls);
            Assert.Equal("note", area.Find<ShapeText>(t => true).CurText);

            // A double-click inside the note, which spans (100,100) to (250,150), reopens an
            // editor holding the stored text.
            area.DoubleClickAt(150, 120);
            Assert.Single(area.Controls);
            Assert.Equal("note", area.Controls[0].Text);
        }

        [Fact]
        public void AreaDialogShowsAndAppliesValues()
        {
            TestArea area = new TestArea();
            using (AreaPropertyFrm frm = new AreaPropertyFrm())
            {
                frm.InitialDrawArea(area);
                frm.Show();
                Func<string, NumericUpDown> box = name => (NumericUpDown)frm.Controls.Find(name, true)[0];
                Assert.Equal(5000, box("AreaHeightUPDNBox").Value);
                Assert.Equal(8, box("gridWidthBox").Value);

                ((CheckBox)frm.Controls.Find("GridCheckBox", true)[0]).Checked = true;
                box("gridWidthBox").Value = 10;
                box("GridHeightBox").Value = 12;
                box("AreaWidthUPDNBox").Value = 2000;
                box("AreaHeightUPDNBox").Value = 3000;
                ((Button)frm.Controls.Find("OKBtn", true)[0]).PerformClick();
            }
            // These values are checked after the dialog is disposed, so OK must already have
            // written them to the area.
            Assert.True(area.ShowGrid);
            Assert.Equal(new Size(10, 12), area.GridSize);
            Assert.Equal(2000, area.ClipWidth);
            Assert.Equal(3000, area.ClipHeight);
        }

        [Fact]
        public void OnlineShowsPinValuesAndRefusesDrops()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.AND, 100, 100);
            // In the default mode a lone AND draws no strongly blue pixels, while in ONLINE mode
            // it draws some.
            Assert.Equal(0, BluePixels(area));

            area.RunMode = GlobalParam.RunMode.ONLINE;
            Assert.True(BluePixels(area) > 0);

            area.Drop(GlobalParam.FBType.AND, 300, 100);
            Assert.Equal(1, area.ObjList.Count());
        }

        [Fact]
        public void PointerOverPinChangesCursor()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.AND, 100, 100);

            // (109,124) is the AND's first input pin, and moving there with no button held must
            // change the cursor from the default.
            area.MoveTo(109, 124, MouseButtons.None);
            Assert.NotEqual(Cursors.Default, area.Cursor);
        }

        private static int BluePixels(TestArea area)
        {
            int count = 0;
            using (Bitmap bitmap = area.PaintBitmap())
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        Color pixel = bitmap.GetPixel(x, y);
                        if (pixel.B > 128 && pixel.R < 100 && pixel.G < 100)
                            count++;
                    }
            return count;
        }
    }
}
