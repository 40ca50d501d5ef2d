/*
 * A pointer tool. Mouse down picks one mode in a fixed order: resize a selected object by its
 * handle, drag a segment of a selected wire, start a wire from a port, move the object under the
 * cursor, or draw a selection rectangle. Mouse move with no button only updates the cursor; with
 * the left button it acts on the chosen mode, using lastPoint to get the movement since the
 * previous event. Mouse up finishes the mode. Wiring ends in GetEndNode, which joins an output
 * port to an input port with a Connection. The two ends are held in fromFB/fromNode and
 * toFB/toNode between press and release.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows;

namespace RenleVan
{
   public class ToolPointer : Tool
   {
      /// <summary>
      /// The action chosen on mouse down, carried through the drag; mouse up always sets it back to
      /// None.
      /// </summary>
      enum SelectionMode{None,NetSelection, Move, Size, Link,MoveLine};
      private SelectionMode selectMode;
      private DrawObject resizedObject;
      /// <summary>
      /// The handle number from HitTest; a value above 0 marks a handle hit, and 0 marks a hit on
      /// the body.
      /// </summary>
      private int resizedObjectHandle;
      /// <summary>
      /// lastPoint moves with every left-button move event; startPoint stays at the press point and
      /// anchors the selection rectangle.
      /// </summary>
      private Point lastPoint;
      private Point startPoint;

      /// <summary>
      /// fromFB/fromNode hold the output side of a wire being made and toFB/toNode the input side;
      /// an index of -1 means no port.
      /// </summary>
      private FBObject fromFB;
      private FBObject toFB;
      private int fromNode;
      private int toNode;
      private Connection moveConnection;
      /// <summary>
      /// The index of the wire segment being dragged, passed to MoveLine on each move event.
      /// </summary>
      private int moveLineIndex;
      // The port and wiring cursors, each loaded from its file on first use.
      private Cursor starCursor;
      private Cursor penCursor;

      /// <summary>
      /// Each test below runs only while selectMode is still None, so the first match wins. A
      /// handle beats a wire segment, which beats a port, which beats an object body; empty space
      /// starts a selection rectangle.
      /// </summary>
      public override void OnMouseDown(DrawArea drawArea,MouseEventArgs e)
      {
         // Every hit test uses the first point returned by ScalePoint rather than the raw mouse
         // coordinates.
         Point tempPoint = drawArea.ScalePoint(new Point(e.X, e.Y))[0];

         selectMode = SelectionMode.None;

         //Check whether we have a hit on a handle of one of the selected objects
         int selectionCount = drawArea.ObjList.SelectionCount;
         for (int i = selectionCount-1;i>=0; i--)
         {
            DrawObject selectedObject = drawArea.ObjList.GetSelectedObject(i);
            int handle = selectedObject.HitTest(tempPoint);
            if (handle>0)
            {   
               selectMode = SelectionMode.Size;
               resizedObject = selectedObject;
               resizedObjectHandle = handle;

               // A resize acts on one object, so the rest of the selection is dropped and only the
               // hit object stays selected.
               drawArea.ObjList.UnselectAll();
               selectedObject.Selected = true;
               break;
            }
         }
         //Move Line
         if(selectMode == SelectionMode.None)
         {
            moveConnection = null;
            DrawObject dobj = drawArea.ObjList.GetSelectedObject(tempPoint);
            if (dobj != null && dobj.ObjectType == GlobalParam.ObjectType.Connection)
            {
               Connection connection = (Connection)drawArea.ObjList.GetSelectedObject(tempPoint);
               // A segment can be dragged only on a wire that is already selected, and only if
               // that segment reports MovedAble.
               if(connection.Selected && connection.GetSelectedLine(tempPoint)!=null)
			      if(connection.GetSelectedLine(tempPoint).MovedAble)
			      {
				      selectMode = SelectionMode.MoveLine;
				      moveConnection = connection;
				      moveLineIndex = connection.GetMoveLineIndex(tempPoint);
			      }
			      else
			      {
				      moveConnection = null;
				      moveLineIndex = -1;
			      }
            }
         }

         // GetStartNode switches the mode to Link when the point is on a port of a function block.
         if (selectMode == SelectionMode.None)
            GetStartNode(drawArea, tempPoint);

         if (selectMode == SelectionMode.None)
         {
            int count = drawArea.ObjList.Count();
            DrawObject hitObject = null;

            //check whether we hit an object
            for (int i = count-1;i>=0; i--)
            {
               // The list is searched from the end, so when objects overlap the later entry is
               // taken.
               if (drawArea.ObjList[i].HitTest(tempPoint) == 0)
               {
                  hitObject = drawArea.ObjList[i];
                  break;
               }
            }
            if (hitObject!=null)
            {
               selectMode = SelectionMode.Move;

               //if control is pressed and the object under the cursor is not selected
               //we do not unselect everything
               if (((Control.ModifierKeys & Keys.Control) == 0) && (hitObject.Selected == false))
                  drawArea.ObjList.UnselectAll();

               hitObject.Selected = true;

               // Wires keep the default cursor while moved; other objects show the four-way move
               // cursor.
               if (hitObject.ObjectType == GlobalParam.ObjectType.Connection)
                  drawArea.Cursor = Cursors.Default;
               else
                  drawArea.Cursor = Cursors.SizeAll;
            }
         }
         if (selectMode == SelectionMode.None)
         {
            // Clicking empty space clears the selection unless Ctrl is held, so a Ctrl drag adds
            // to the existing selection.
            if ((Control.ModifierKeys & Keys.Control) == 0)
               drawArea.ObjList.UnselectAll();

            selectMode = SelectionMode.NetSelection;
            drawArea.DrawNetRectangle = true;
         }

         // Both points start at the press point, so the first selection rectangle has width and
         // height 0.
         lastPoint.X = tempPoint.X;
         lastPoint.Y = tempPoint.Y;
         startPoint.X = tempPoint.X;
         startPoint.Y = tempPoint.Y;

         // Capturing the mouse keeps move and up events coming to the drawing area even when the
         // pointer leaves it.
         drawArea.Capture = true;
         drawArea.NetRectangle = GetNormalizedRectangle(startPoint, lastPoint);
         drawArea.Refresh();
      }

      /// <summary>
      /// With no button pressed, only the cursor is updated. With the left button, the action for
      /// the current mode runs. Drags with any other button are ignored.
      /// </summary>
      public override void OnMouseMove(DrawArea drawArea,MouseEventArgs e)
      {
         Point tempPoint = drawArea.ScalePoint(new Point(e.X, e.Y))[0];

         if (e.Button == MouseButtons.None)
         {
            Cursor newCursor = null;
            int count = drawArea.ObjList.Count();
            for (int i = count-1; i >=0; i--)
            {
               // The first object, from the end of the list, whose handle is under the point
               // decides the handle cursor.
               int handle = drawArea.ObjList[i].HitTest(tempPoint);
               if (handle > 0)
               {
                  newCursor = drawArea.ObjList[i].GetHandleCursor(handle);
                  break;
               }
            }

            // A selected wire whose segment lies under the point replaces the handle cursor with
            // that segment's move cursor.
            for (int i = count - 1; i >= 0; i--)
            {
               DrawObject dobj = drawArea.ObjList[i];
               if (dobj.ObjectType == GlobalParam.ObjectType.Connection)
               {
                  Connection connection = (Connection)drawArea.ObjList[i];
                  // Away from the wire's segments the cursor found so far is kept.
                  if (connection.Selected && this.GetMoveLineCursor(drawArea, tempPoint) != Cursors.Default)
                     newCursor = this.GetMoveLineCursor(drawArea, tempPoint);
               }
            }
            //若游标停在node上面
            if (PointInNode(drawArea, tempPoint))
            {
               // The port cursor file is loaded from the application folder on the first such move
               // and kept; a missing file makes the Cursor constructor throw.
               string filePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
               filePath += "CurStar.cur";
               if (starCursor == null)
                  starCursor = new Cursor(filePath);
               newCursor = starCursor;
            }
            // When nothing under the pointer chose a cursor, the default cursor is used.
            if (newCursor == null)
               newCursor = Cursors.Default;

            drawArea.Cursor = newCursor;
         }
         else
         {
            if (e.Button != MouseButtons.Left)
               return;
            // For example, lastPoint (100,50) and tempPoint (104,47) give xmove 4 and ymove -3.
            // lastPoint is updated at once, so the next event measures from (104,47).
            int xmove = tempPoint.X - lastPoint.X;
            int ymove = tempPoint.Y - lastPoint.Y;
            lastPoint.X = tempPoint.X;
            lastPoint.Y = tempPoint.Y;

            //if the left mouse button was pressed, then we have things to do
            if (selectMode == SelectionMode.Size)
            {
               if (resizedObject != null)
               {
                  // Unlike Move, MoveHandleTo takes the absolute point, not a delta.
                  resizedObject.MoveHandleTo(tempPoint, resizedObjectHandle);
                  drawArea.Refresh();
               }
            }

            if (selectMode == SelectionMode.Move)
            {
               // Every selected object moves by the same delta, so a group keeps its layout.
               int selectionCount = drawArea.ObjList.SelectionCount;
               for (int i = selectionCount-1;i>=0; i--)
                  drawArea.ObjList.GetSelectedObject(i).Move(xmove,ymove);
               DrawObject dobj=drawArea.ObjList.GetSelectedObject(tempPoint);
               if(dobj!=null && (dobj.ObjectType!=GlobalParam.ObjectType.Connection))
                  drawArea.Cursor = Cursors.SizeAll;

               drawArea.Refresh();
            }


            if (selectMode == SelectionMode.Link)
            {
               // Sets the preview flag and end point on the drawing area; the start point and side
               // were set in GetStartNode.
               drawArea.DrawLine = true;
               // The star cursor shows over a port, where releasing can finish a wire; the pen
               // cursor shows elsewhere.
               if (PointInNode(drawArea, tempPoint))
               {
                  string filePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                  filePath += "CurStar.cur";
                  if (starCursor == null)
                     starCursor = new Cursor(filePath);
                  drawArea.Cursor = starCursor;
               }
               else
               {
                  string filePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                  filePath += "CurPen.cur";
                  if (penCursor == null)
                     penCursor = new Cursor(filePath);
                  drawArea.Cursor = penCursor;
               }
               drawArea.ConnectEndPoint = new Point(tempPoint.X, tempPoint.Y);
               drawArea.Refresh();
            }
            if (selectMode == SelectionMode.MoveLine)
            {
               if (moveConnection != null)
                  moveConnection.MoveLine(tempPoint, moveLineIndex);
               drawArea.Refresh();
            }

            if (selectMode == SelectionMode.NetSelection)
            {
               // Rebuilt from the fixed start point to the current point, so dragging up or left
               // still gives a rectangle with positive size.
               drawArea.NetRectangle = GetNormalizedRectangle(startPoint, lastPoint);
               drawArea.Refresh();
            }
         }
      }

      public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
      {
         Point tempPoint = drawArea.ScalePoint(new Point(e.X, e.Y))[0];

         //the mouse button was released -> end moving or resizing
         if (selectMode == SelectionMode.Link)
            GetEndNode(drawArea, tempPoint);

         //end of net-selection
         if (selectMode == SelectionMode.NetSelection)
         {
            // The rectangle used is the last one set during mouse move.
            drawArea.ObjList.SelectInRectangle(drawArea.NetRectangle);
            selectMode = SelectionMode.None;
            drawArea.DrawNetRectangle = false;
         }
         if (resizedObject != null)
         {
            // Normalize is called once, after the last MoveHandleTo of the resize.
            resizedObject.Normalize();
            resizedObject = null;
         }

         selectMode = SelectionMode.None;
         drawArea.DrawLine = false;

         drawArea.Refresh();
      }

      /// <summary>
      /// The Point parameters are value copies, so the swaps never touch the caller's fields. For
      /// example, start (50,80) and last (20,100) swap X only, giving Rectangle(20,80,30,20).
      /// </summary>
      protected Rectangle GetNormalizedRectangle(Point startPoint, Point lastPoint)
      {
         int swap;
         if (lastPoint.X < startPoint.X)
         {
            swap = startPoint.X;
            startPoint.X = lastPoint.X;
            lastPoint.X = swap;
         }
         if (lastPoint.Y < startPoint.Y)
         {
            swap = startPoint.Y;
            startPoint.Y = lastPoint.Y;
            lastPoint.Y = swap;
         }
         return new Rectangle(startPoint.X,startPoint.Y,lastPoint.X-startPoint.X,lastPoint.Y-startPoint.Y);
      }
      /// <summary>
      /// Returns the segment move cursor of a selected wire at the point, or Cursors.Default;
      /// callers compare with Default to tell whether a segment was hit.
      /// </summary>
      protected Cursor GetMoveLineCursor(DrawArea drawArea, Point point)
      {
         DrawObject dobj = drawArea.ObjList.GetSelectedObject(point);
         if (dobj != null && dobj.ObjectType == GlobalParam.ObjectType.Connection)
         {
            Connection connection = (Connection)drawArea.ObjList.GetSelectedObject(point);
            if (connection.Selected)
               return connection.GetMoveCursor(point);
         }
         return Cursors.Default;
      }

      /// <summary>
      /// True when the point lies on any output or input port of the function block found at the
      /// point. Output ports are checked first.
      /// </summary>
      protected bool PointInNode(DrawArea drawArea, Point point)
      {
         DrawObject dobj = drawArea.ObjList.GetSelectedObject(point);
         if (dobj != null && dobj.ObjectType == GlobalParam.ObjectType.FunctionBlock)
         {
            FBObject fb = (FBObject)drawArea.ObjList.GetSelectedObject(point);
            if (fb != null)
            {
               for (int i = 0; i < fb.OutNodeList.Count; i++)
               {
                  OutNodeObject nodeObject = (OutNodeObject)fb.OutNodeList[i];
                  if (nodeObject.PointInNode(point))
                     return true;
               }
               for (int i = 0; i < fb.InNodeList.Count; i++)
               {
                  InNodeObject nodeObject = (InNodeObject)fb.InNodeList[i];
                  if (nodeObject.PointInNode(point))
                     return true;
               }
            }
         }

         return false;
      }

      /// <summary>
      /// A press on an output port fills the from side; a press on an input port fills the to side.
      /// StartNodeType records which side the wire started from. A break leaves only its own loop,
      /// so the input ports are still checked after an output match.
      /// </summary>
      protected void GetStartNode(DrawArea drawArea, Point point)
      {
         DrawObject dobj = drawArea.ObjList.GetSelectedObject(point);
         if (dobj != null && dobj.ObjectType == GlobalParam.ObjectType.FunctionBlock)
         {
            FBObject fb = (FBObject)drawArea.ObjList.GetSelectedObject(point);
            if (fb != null)
            {
               for (int i = 0; i < fb.OutNodeList.Count; i++)
               {
                  OutNodeObject nodeObject = (OutNodeObject)fb.OutNodeList[i];
                  if (nodeObject.PointInNode(point))
                  {
                     fromFB = fb;
                     fromNode = i;
                     selectMode = SelectionMode.Link;
                     drawArea.StartNodeType = GlobalParam.IO_Type.OUTPUT;
                     drawArea.ConnectStartPoint = nodeObject.LinkPoint();
                     break;
                  }
               }

               for (int i = 0; i < fb.InNodeList.Count; i++)
               {
                  InNodeObject nodeObject = (InNodeObject)fb.InNodeList[i];
                  if (nodeObject.PointInNode(point))
                  {
                     toFB = fb;
                     toNode = i;
                     selectMode = SelectionMode.Link;
                     drawArea.StartNodeType =GlobalParam.IO_Type.INPUT;
                     drawArea.ConnectStartPoint = nodeObject.LinkPoint();
                     break;
                  }
               }


            }
         }
      }

      /// <summary>
      /// Fills whichever side the release lands on, then makes a wire only if both sides are set.
      /// For example, a press on output 0 of block A and a release on input 1 of block B give
      /// fromFB A, fromNode 0, toFB B and toNode 1. Releasing on another output instead overwrites
      /// the from side and leaves toFB null, so no wire is made.
      /// </summary>
      protected void GetEndNode(DrawArea drawArea, Point point)
      {
         DrawObject dobj = drawArea.ObjList.GetSelectedObject(point);
         if (dobj != null && dobj.ObjectType == GlobalParam.ObjectType.FunctionBlock)
         {
            FBObject fb = (FBObject)drawArea.ObjList.GetSelectedObject(point);
            if (fb != null)
            {
               for (int i = 0; i < fb.OutNodeList.Count; i++)
               {
                  OutNodeObject nodeObject = (OutNodeObject)fb.OutNodeList[i];
                  if (nodeObject.PointInNode(point))
                  {
                     fromFB = fb;
                     fromNode = i;
                     break;
                  }
               }
               for (int i = 0; i < fb.InNodeList.Count; i++)
               {
                  InNodeObject nodeObject = (InNodeObject)fb.InNodeList[i];
                  if (nodeObject.PointInNode(point))
                  {
                     toFB = fb;
                     toNode = i;
                     break;
                  }
               }
            }
         }
         if (fromFB != null && fromNode>=0 && toFB != null && toNode >= 0)
         {
            OutNodeObject outNode = (OutNodeObject)fromFB.OutNodeList[fromNode];
            InNodeObject inNode = (InNodeObject)toFB.InNodeList[toNode];
            // An input port takes at most one wire, so a second wire to it is refused with a
            // message. An output may feed several wires, which is counted in ConnectionCount.
            if (inNode.Linked)
               MessageBox.Show(toFB.ObjName + "/" + inNode.NodeName + " has been wired!", "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
            else
            {
               outNode.ConnectionCount += 1;
               outNode.Linked = true;
               inNode.Linked = true;
               Connection conn = new Connection(fromFB, fromNode, toFB, toNode, drawArea);
               // The wire is recorded on both blocks and added to the object list, so it is drawn
               // and hit-tested like other objects.
               fromFB.AttachConnections.Add(conn);
               toFB.AttachConnections.Add(conn);
               drawArea.ObjList.AddObject(conn);
            }
         }

         // Both sides are cleared after every release, wired or not, so the next drag starts with
         // no leftover port.
         fromFB = null;
         toFB = null;
         fromNode = -1;
         toNode = -1;
      } 
      
      
      
      public void CheckConnection()
      {
         if (fromFB != null)
         {
            OutNodeObject outNode = (OutNodeObject)fromFB.OutNodeList[fromNode];
         }

         if (toFB != null)
         {
            InNodeObject inNode = (InNodeObject)toFB.InNodeList[toNode];
         }
      }
   }
}
