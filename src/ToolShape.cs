/*
 * A drawing tool for shapes. For a rectangle, ellipse or line, mouse down adds a tiny selected
 * shape, and left-button moves drag one of its handles to the cursor. For text, mouse down starts
 * a preview rectangle that grows as the mouse moves. On mouse up, that rectangle becomes a rich
 * text box and a ShapeText. Every mouse up switches the active type back to POINTER, so each use
 * draws one shape.
 */
using System;
using System.Windows.Forms;

using System.Drawing;

using System.Windows;

namespace RenleVan
{
    public class ToolShape : Tool
    {
        Cursor cursor;
        /// <summary>
        /// Holds the object count right after the shape was added; the shape being sized is read at
        /// shapeIndex - 1.
        /// </summary>
        int shapeIndex;

        Point lastPoint;
        Point startPoint;

        /// <summary>
        /// This is the tool's own cursor field, apart from the cursor of the drawing area.
        /// </summary>
        protected Cursor Cursor
        {
            get { return cursor; }
            set { cursor = value; }
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point tempPoint = drawArea.ScalePoint(new Point(e.X, e.Y))[0];

            drawArea.Cursor = Cursors.Cross;

            if (drawArea.ActivedFBType == GlobalParam.FBType.SHAPE_TEXT)
            {
                drawArea.DrawRichTextBoxRectangle = true;
                // The text preview starts as a 5 by 5 rectangle at the press point, so it is
                // visible before the mouse moves.
                lastPoint.X = tempPoint.X + 5;
                lastPoint.Y = tempPoint.Y + 5;
                startPoint.X = tempPoint.X;
                startPoint.Y = tempPoint.Y;

                drawArea.Capture = true;
                drawArea.RichTextBoxRectangle = GetNormalizedRectangle(startPoint, lastPoint);
                drawArea.Refresh();

            }
            if (drawArea.ActivedFBType == GlobalParam.FBType.SHAPE_RECTANGLE)
            {
                AddNewObject(drawArea, new ShapeRectangle(tempPoint.X, tempPoint.Y, 1, 1));
                // For example, with 3 objects already in the list, shapeIndex becomes 4 and the
                // move handler drags ObjList[3].
                shapeIndex = drawArea.ObjList.Count();
            }
            if (drawArea.ActivedFBType == GlobalParam.FBType.SHAPE_LINE)
            {
                ShapeLine shape = new ShapeLine(tempPoint.X, tempPoint.Y, tempPoint.X+1, tempPoint.Y+1);
                AddNewObject(drawArea, shape);
                shapeIndex = drawArea.ObjList.Count();
            }
            if (drawArea.ActivedFBType == GlobalParam.FBType.SHAPE_ELLIPSE)
            {
                AddNewObject(drawArea, new ShapeEllipse(tempPoint.X, tempPoint.Y, 1, 1));
                shapeIndex = drawArea.ObjList.Count();
            }
        }


        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            Point tempPoint = drawArea.ScalePoint(new Point(e.X, e.Y))[0];

            drawArea.Cursor = Cursors.Cross;

            lastPoint.X = tempPoint.X;
            lastPoint.Y = tempPoint.Y;

            //if the left mouse button was pressed, then we have things to do
            if (e.Button == MouseButtons.Left)
            {
                // shapeIndex is 0 until a shape has been added, which skips the handle drag.
                if (shapeIndex > 0)
                {
                    // The point is absolute; rectangles and ellipses drag handle 5, lines drag
                    // handle 2.
                    if (drawArea.ActivedFBType == GlobalParam.FBType.SHAPE_RECTANGLE || drawArea.ActivedFBType == GlobalParam.FBType.SHAPE_ELLIPSE)
                        drawArea.ObjList[shapeIndex - 1].MoveHandleTo(tempPoint, 5);
                    if (drawArea.ActivedFBType == GlobalParam.FBType.SHAPE_LINE)
                        drawArea.ObjList[shapeIndex - 1].MoveHandleTo(tempPoint, 2);
                }
                if (drawArea.ActivedFBType == GlobalParam.FBType.SHAPE_TEXT)
                {
                    drawArea.RichTextBoxRectangle = GetNormalizedRectangle(startPoint, lastPoint);
                    drawArea.Refresh();
                }
                drawArea.Refresh();
            }
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            if (drawArea.ActivedFBType == GlobalParam.FBType.SHAPE_TEXT)
            {
                // The rich text box is placed over the dragged rectangle. Its text and bounds then
                // make the ShapeText, which is also kept in RecordedText.
                drawArea.AddRichTextBoxToDrawArea(drawArea.RichTextBoxRectangle);
                
                ShapeText shape = new ShapeText(drawArea.GetRichText());
                shape.FBRect = drawArea.GetRichTextBoxShape();
                drawArea.ObjList.AddObject(shape);

                drawArea.RecordedText = shape;
            }
            drawArea.DrawRichTextBoxRectangle = false;

            // Handing control back to the pointer tool ends shape drawing after one shape.
            drawArea.ActivedFBType = GlobalParam.FBType.POINTER;
            drawArea.Capture = false;
            drawArea.Refresh();
        }

        /// <summary>
        /// Makes the new shape the only selected object, adds it to the list, and captures the
        /// mouse for the sizing drag that follows.
        /// </summary>
        protected void AddNewObject(DrawArea drawArea, DrawObject o)
        {
            //we should unselect all other objects
            drawArea.ObjList.UnselectAll();

            //we want to select the new object
            o.Selected = true;

            //add the new object to the list
            drawArea.ObjList.AddObject(o);

            //the drawing area keeps the mouse while the new object is sized
            drawArea.Capture = true;

            //reset cursor
            Cursor = Cursors.Default;
            
            drawArea.Refresh();
        }

        /// <summary>
        /// Swaps coordinates on value copies so width and height are never negative; for example,
        /// start (30,30) and last (10,40) give Rectangle(10,30,20,10).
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
            return new Rectangle(startPoint.X, startPoint.Y, lastPoint.X - startPoint.X, lastPoint.Y - startPoint.Y);
        }
    }
}
