/*
 * These xunit tests drive a fresh TestArea through drops, clicks, drags and keys, then check edge
 * cases of the resulting diagram. They cover execution orders, block height, naming, note editing
 * and focus, key handling, wire routing, serialization, and paste followed by delete. The TestArea
 * constructor resets the shared GlobalParam.order, so orders start at 1 in every test.
 */
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using RenleVan;
using Xunit;

namespace RenleVan.Tests
{
    /// <summary>
    /// Faults on the jobs' paths, each through DrawArea's own handlers.
    /// </summary>
    public class FaultTests
    {
        [Fact]
        public void DiDropTakesOneExecuteOrder()
        {
            TestArea area = new TestArea();
            // The test expects one order each: the DI gets 1, the AND gets 2, and the shared
            // counter ends at 2.
            area.Drop(GlobalParam.FBType.DI, 100, 100);
            area.Drop(GlobalParam.FBType.AND, 300, 100);

            Assert.Equal(1, area.Block("DI1").ExecuteOrder);
            Assert.Equal(2, area.Block("AND1").ExecuteOrder);
            Assert.Equal(2, GlobalParam.order);
        }

        [Fact]
        public void NegBlockIsSizedForItsOneInput()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.NEG, 100, 100);

            // The expected 48 is 16 less than the 64 of a two-input AND, which is one pin step of
            // 16 between y+24 and y+40.
            Assert.Equal(48, area.Block("NEG1").FBRect.Height);
        }

        [Fact]
        public void DiagramOfEveryBlockAndShapeSerializes()
        {
            TestArea area = new TestArea();
            // Every type from ACT up to but excluding SHAPE_RECTANGLE is dropped as a block. The
            // shapes are added by drags below.
            for (GlobalParam.FBType type = GlobalParam.FBType.ACT; type < GlobalParam.FBType.SHAPE_RECTANGLE; type++)
                area.Drop(type, 100, 100);
            foreach (GlobalParam.FBType type in new GlobalParam.FBType[] { GlobalParam.FBType.SHAPE_RECTANGLE, GlobalParam.FBType.SHAPE_ELLIPSE, GlobalParam.FBType.SHAPE_LINE })
            {
                area.ActivedFBType = type;
                area.Drag(300, 300, 400, 350);
            }
            Assert.Equal(30, area.ObjList.Count());

            // Round-trips the whole list through BinaryFormatter, which throws if any object it
            // reaches holds a field of a type that is not serializable.
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, area.ObjList);
                stream.Position = 0;
                Assert.Equal(30, ((ObjList)new BinaryFormatter().Deserialize(stream)).Count());
            }
        }

        [Fact]
        public void NewNameSkipsNamesInUseWhateverTheListOrder()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.OR, 100, 100);
            area.Drop(GlobalParam.FBType.OR, 300, 100);
            // The click at (150,150) falls inside OR1, which spans (100,100) to (200,164), and
            // selects it before the third drop. OR3 is expected rather than a reused name.
            area.Down(150, 150);
            area.Up(150, 150);
            area.Drop(GlobalParam.FBType.OR, 100, 250);

            Assert.NotNull(area.Block("OR3"));
        }

        [Fact]
        public void DoubleClickOnNoteAmongOtherSelectedObjectsOpensIt()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.AND, 300, 100);
            area.Down(500, 350);
            area.Up(500, 350);
            area.ActivedFBType = GlobalParam.FBType.SHAPE_TEXT;
            area.Drag(100, 250, 250, 300);
            area.Controls[0].Text = "note";
            area.Down(500, 350);
            area.Up(500, 350);

            // Ctrl+A also selects the AND. The double-click at (150,270) lies inside the note,
            // which spans (100,250) to (250,300), so the note must open while other objects are
            // selected.
            area.Key(Keys.Control | Keys.A);
            area.DoubleClickAt(150, 270);
            Assert.Single(area.Controls);
            Assert.Equal("note", area.Controls[0].Text);
        }

        [Fact]
        public void NewNoteEditorTakesTheFocus()
        {
            using (Form form = new Form())
            {
                TestArea area = new TestArea();
                form.Controls.Add(area);
                // The form is shown so that the area and its editor get windows, since a control
                // can only report Focused once it has a visible window.
                form.Show();
                area.ActivedFBType = GlobalParam.FBType.SHAPE_TEXT;
                area.Drag(100, 100, 250, 150);

                Assert.True(area.Controls[0].Focused);
            }
        }

        [Fact]
        public void CtrlASelectsWithoutNudging()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.AND, 100, 100);
            FBObject fb = area.Block("AND1");

            area.Key(Keys.Control | Keys.A);
            Assert.Equal(new Point(100, 100), fb.FBRect.Location);

            area.Key(Keys.A);
            // A plain A moves the selected block one pixel left, to (99,100); Ctrl+A must not do
            // this.
            Assert.Equal(new Point(99, 100), fb.FBRect.Location);
        }

        [Fact]
        public void WireBetweenPinsOfEqualXRoutesBackward()
        {
            TestArea area = new TestArea();
            // AND1 ends at x 150, where AND2 begins. The drag runs from AND1's output at (141,74)
            // to AND2's first input at (159,174).
            area.Drop(GlobalParam.FBType.AND, 50, 50);
            area.Drop(GlobalParam.FBType.AND, 150, 150);
            area.Drag(141, 74, 159, 174);

            Connection wire = area.Find<Connection>(w => true);
            // Mid0 is expected at 165, which is 24 right of the output at x 141. Mid2 is expected
            // at 135, which is 24 left of the input at x 159.
            Assert.Equal(165, wire.Mid0);
            Assert.Equal(135, wire.Mid2);
        }

        [Fact]
        public void CtrlVCopiesEachSelectedAndWithNextOrder()
        {
            TestArea area = new TestArea();
            area.Drop(GlobalParam.FBType.AND, 100, 100);
            area.Drop(GlobalParam.FBType.AND, 300, 100);
            area.Key(Keys.Control | Keys.A);
            area.Key(Keys.Control | Keys.V);

            Assert.Equal(4, area.ObjList.Count());
            // Each copy is offset by (10,10) from its source and takes the next order after the
            // existing two.
            Assert.Equal(new Point(110, 110), area.Block("AND3").FBRect.Location);
            Assert.Equal(3, area.Block("AND3").ExecuteOrder);
            Assert.Equal(new Point(310, 110), area.Block("AND4").FBRect.Location);
            Assert.Equal(4, area.Block("AND4").ExecuteOrder);

            // Delete leaves AND1 and AND2, so the copies are the selection after the paste, and
            // the counter falls back to 2.
            area.Key(Keys.Delete);
            Assert.Equal(2, area.ObjList.Count());
            Assert.Equal(1, area.Block("AND1").ExecuteOrder);
            Assert.Equal(2, area.Block("AND2").ExecuteOrder);
            Assert.Equal(2, GlobalParam.order);
        }
    }
}
