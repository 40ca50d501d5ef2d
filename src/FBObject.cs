/*
 * Holds the state every function block shares and draws the common frame that subclasses call
 * before drawing their own nodes. This base constructor creates empty node lists and an ID.
 * Subclass constructors then fill InCount, OutCount, FBRect and the lists. Hit testing, cursors
 * and resizing work through four corner handles, but only the right-side handles change the width.
 * LinkInPoint and LinkOutPoint give points on the left and right edges for a numbered node.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace RenleVan
{
	[Serializable]
	public abstract class FBObject : DrawObject
	{
		private GlobalParam.FBType fbType;
		private int inCount;
		private int outCount;
		private int executeOrder;
		private ArrayList inNodeList;
		private ArrayList outNodeList;
		private ArrayList attachConnections = null;

		public FBObject()
		{
			ObjectType = GlobalParam.ObjectType.FunctionBlock;
			inNodeList = new ArrayList();
			outNodeList = new ArrayList();
			attachConnections = new ArrayList();
			// The ID uses prefix 211: 211 * 100000 plus a random value from 10000 to 99999, so it
			// falls between 21110000 and 21199999.
			GenerateID(GlobalParam.ObjectType.FunctionBlock);
		}

		public GlobalParam.FBType FBType
		{
			get{return fbType;}
			set{fbType = value;}
		}

		public int InCount
		{
			get{return inCount;}
			set{inCount = value;}
		}

		public int OutCount
		{
			get{return outCount;}
			set{outCount = value;}
		}

		/// <summary>
		/// Marked browsable so a property grid shows and edits it, and DrawBackground prints it as
		/// "#n" in the bottom strip.
		/// </summary>
		[BrowsableAttribute(true)]
		public int ExecuteOrder
		{
			get{return executeOrder;}
			set{executeOrder = value;}
		}

		public ArrayList InNodeList
		{
			get{return inNodeList;}
			set{inNodeList = value;}
		}

		public ArrayList OutNodeList
		{
			get{return outNodeList;}
			set{outNodeList = value;}
		}

		public ArrayList AttachConnections
		{
			get{return attachConnections;}
			set{attachConnections = value;}
		}
		public void DrawBackground(int InNo,int OutNo,System.Drawing.Graphics g)
		{
			Rectangle innerRect = new Rectangle(FBRect.X + 1,FBRect.Y + 1,FBRect.Width - 2,FBRect.Height - 2);
			Pen stockPen = new Pen(Color.Black,1);
			SolidBrush stockSolidBrush = new SolidBrush(Color.FromArgb(208,208,208));
			Font stockFont = new Font("Bold",7);
			SolidBrush stockBrush = new SolidBrush(Color.Black);
			StringFormat stockStringFormat = new StringFormat();
			stockStringFormat.Alignment = StringAlignment.Center;

			g.DrawRectangle(stockPen,FBRect);
			stockPen.Color = Color.White;
			g.DrawRectangle(stockPen,innerRect);
			g.FillRectangle(stockSolidBrush,innerRect);

			// Since FBHeight is 40 + nodeHeight * (2 * max - 1), this works out to FBRect.Bottom -
			// 16, which leaves a strip at the bottom for the execution order.
			int nLine = innerRect.Top + 15 + 10 + GlobalParam.nodeHeight * Math.Max(InCount,OutCount) + GlobalParam.nodeHeight * (Math.Max(InCount,OutCount) -1) - 2;

			g.DrawLine(stockPen,innerRect.Left,innerRect.Top,innerRect.Right,innerRect.Top);
			g.DrawLine(stockPen,innerRect.Left,innerRect.Top,innerRect.Left,innerRect.Bottom);

			stockPen.Color = Color.FromArgb(100,100,100);
			g.DrawLine(stockPen,innerRect.Left,innerRect.Bottom,innerRect.Right,innerRect.Bottom);
			g.DrawLine(stockPen,innerRect.Right,innerRect.Top,innerRect.Right,innerRect.Bottom);

			stockPen.Color = Color.FromArgb(100,100,100);
			g.DrawLine(stockPen,innerRect.Left,innerRect.Top + 15,innerRect.Right - 1,innerRect.Top + 15);
			g.DrawLine(stockPen,innerRect.Left,nLine,innerRect.Right - 1,nLine);

			stockPen.Color = Color.White;
			g.DrawLine(stockPen,innerRect.Left,innerRect.Top + 15 + 1,innerRect.Right - 1,innerRect.Top + 15 + 1);
			g.DrawLine(stockPen,innerRect.Left,nLine + 1,innerRect.Right - 1,nLine + 1);
			g.DrawString(ObjName,stockFont,stockBrush,FontRect(stockFont.Height,8),stockStringFormat);
			// The type label uses FBTypeRect, which sits one font height above FBRect, so it is
			// drawn outside the block.
			g.DrawString(FBType.ToString(),stockFont,stockBrush,FBTypeRect(stockFont.Height,8),stockStringFormat);

			int x = FBRect.Left + FBRect.Width / 2;
			Rectangle execRect = new Rectangle(
				x - stockFont.Height * 8 / 2,
				FBRect.Bottom - stockFont.Height - 1,
                stockFont.Height * 8,
				stockFont.Height);
			g.DrawString("#" + ExecuteOrder.ToString(),stockFont,stockBrush,execRect,stockStringFormat);

			stockPen.Dispose();
			stockSolidBrush.Dispose();
			stockFont.Dispose();
			stockStringFormat.Dispose();
			stockBrush.Dispose();
		}

		/// <summary>
		/// Handles are numbered 1 to 4 clockwise from the top-left corner, matching GetHandle.
		/// </summary>
		public override int HandleCount{
			get{return 4;}
		}
		public override System.Drawing.Point GetHandle(int handleNumber)
		{
			int x = FBRect.X;
			int y = FBRect.Y;

			switch (handleNumber){
				case 1:
					x = FBRect.X;
					y = FBRect.Y;
					break;
				case 2:
					x = FBRect.Right;
					y = FBRect.Y;
					break;
				case 3:
					x = FBRect.Right;
					y = FBRect.Bottom;
					break;
				case 4:
					x = FBRect.X;
					y = FBRect.Bottom;
					break;
			}
			return new System.Drawing.Point(x,y);
		}
		public override int HitTest(System.Drawing.Point point)
		{
			// Handles are checked before the body, so a click on a corner of a selected block
			// returns its handle number (1 to 4) rather than 0. Unselected blocks skip the handle
			// check.
			if (Selected)
			{
				for (int i = 1; i <= HandleCount;i++)
				{
					if (GetHandleRectangle(i).Contains(point))
						return i;
				}
			}
			if (PointInObject(point))
				return 0;
			return -1;
		}
		public override bool PointInObject(System.Drawing.Point point){
			return FBRect.Contains(point);
		}
		public override Cursor GetHandleCursor(int handleNumber)
		{
			switch (handleNumber){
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
		public override bool IntersectsWith(System.Drawing.Rectangle rectangle){
			// Returns true only when the given rectangle fully contains the block, so a partial
			// overlap returns false.
			return rectangle.Contains(FBRect);
		}
      
		protected void SetRectangle(int x,int y,int width,int height){
			FBRect = new Rectangle(x,y,width,height);
		}

		public override void Move(int deltaX,int deltaY)
		{
			FBRect = new Rectangle(FBRect.X + deltaX,
                FBRect.Y + deltaY,
				FBRect.Width,
				FBRect.Height);
		}
		public override void MoveHandleTo(System.Drawing.Point point,int handleNumber)
		{
			int left = FBRect.Left;
			int top = FBRect.Top;
			int right = FBRect.Right;
			int bottom = FBRect.Bottom;

			// Only handles 2 and 3 move the right edge, and height never changes. The new width
			// must lie strictly between MinFBWidth and MaxFBWidth, or the drag is ignored. For
			// example, with left at 100 and point.X at 250, a width of 150 is accepted only if it
			// falls inside that range.
			switch (handleNumber)
			{
				case 1:
					break;
				case 2:
					if (point.X - left > GlobalParam.MinFBWidth && point.X - left < GlobalParam.MaxFBWidth)
						right = point.X;
					break;
				case 3:
					if (point.X - left > GlobalParam.MinFBWidth && point.X - left < GlobalParam.MaxFBWidth)
						right = point.X;
					break;
				case 4:
					break;
			}
			SetRectangle(left,top,
				right - left,
				bottom - top);
		}
		Rectangle FontRect(int fontHeight,int CharNo)
		{
			// Centres a box fontHeight * CharNo wide on the block's middle, three pixels below the
			// top edge, inside the title band.
			int x = FBRect.Left + FBRect.Width / 2;
			return new Rectangle(
				x - fontHeight * CharNo / 2,
				FBRect.Top + 3,
				fontHeight * CharNo,
				fontHeight);
		}
		Rectangle FBTypeRect(int fontHeight,int CharNo)
		{
			int x = FBRect.Left + FBRect.Width / 2;
			return new Rectangle(
				x - fontHeight * CharNo / 2,
				FBRect.Top - fontHeight,
				fontHeight * CharNo,
				fontHeight);
		}
		public Point LinkInPoint(int InNo)
		{
			// The y offset grows 16 pixels per input number, so input 1 sits at FBRect.Y plus both
			// offsets plus 20.
			return new Point(
				FBRect.X,FBRect.Y + GlobalParam.OffsetToTopBottomBorder + GlobalParam.OffsetToLeftRightBorder + 16 * InNo + 4);	
		}

		public Point LinkOutPoint(int OutNo)
		{
			// Uses the same y formula as LinkInPoint but on the right edge, so input n and output
			// n share a height.
			return new Point(
				FBRect.Right,FBRect.Y + GlobalParam.OffsetToTopBottomBorder + GlobalParam.OffsetToLeftRightBorder + 16 * OutNo + 4);
		}
	}
}
