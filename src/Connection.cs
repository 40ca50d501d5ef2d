/*
 * Wire from an output node of one block to an input node of another, drawn as five segments. Three
 * stored values set its corners: mid0 and mid2 are the x positions of the vertical runs, and mid1
 * is the y of a horizontal run. The constructor seeds these from the block rectangles, and AddLine
 * creates the five Line objects once. Every Draw re-reads both pins from the blocks and reshapes
 * the segments. Dragging goes through GetMoveLineIndex and MoveLine, which change only the mids.
 */
using System;
using System.Drawing ;
using System.Collections ;
using System.Windows.Forms;

namespace RenleVan
{
	[ Serializable ]
  public class Connection : DrawObject
	{
		private Point startPoint ;
		private Point endPoint	 ;
		private FBObject attachFromFB;
		private FBObject attachToFB ;
		private int attachToNode ;
		private int attachFromNode ;

		/// <summary>
		/// Holds exactly five Line objects once the constructor has run, indexed 0 to 4 from source
		/// to target. ActiveLine casts each index directly.
		/// </summary>
		private ArrayList lineList ;
		
		//(Line1.EndPoint.X,Line3.EndPoint.Y) and (Line4.EndPoint.X,Line2.EndPoint.Y)
		//are vertex of Line3
		private int mid0;
		private int mid1;
		private int mid2; //for line-crossing,specify toward-ring width

		//for line-crossing
		const int MinCrossLenght=15;
		/// <summary>
		/// These flags arm a one-time recompute of the mids the next time the route is drawn
		/// forward (start left of end) or backward. A user's drag is therefore kept until the
		/// direction flips again.
		/// </summary>
		private bool flagA=false;	// there's no crossing
		private bool flagB=false;	// there's  crossing

		public int Mid0
		{
			get{return mid0;}
			set{mid0=value;}
		}

		public int Mid1
		{
			get{return mid1;}
			set{mid1=value;}
		}

		public int Mid2
		{
			get{return mid2;}
			set{mid2=value;}
		}
		
		public FBObject AttachFromFB
		{
			get{return attachFromFB ;}
			set{attachFromFB = value ;}
		}

		public FBObject AttachToFB
		{
			get{ return attachToFB ;}
			set{ attachToFB = value ;}
		}

		public int AttachFromNode
		{
			get {return attachFromNode ;}
			set{attachFromNode = value ;}
		}

		public int AttachToNode
		{
			get {return attachToNode ;}
			set{attachToNode = value ;}
			
		}

	//Constructor	
	public Connection(FBObject attach_FromFB,int attach_FromNode,FBObject attach_ToFB,int attach_ToNode,DrawArea drawArea)
		{ 
			lineList = new ArrayList() ;
			this.ObjectType = GlobalParam.ObjectType.Connection ;
			attachFromFB	= attach_FromFB ;
			attachFromNode  = attach_FromNode ;
			attachToFB	= attach_ToFB ;
			attachToNode = attach_ToNode ;

			startPoint = GetStartPoint(attachFromFB,attachFromNode);
			endPoint   = GetEndPoint(attachToFB,attachToNode);
			if(attachFromFB!=attachToFB)
			{
				// Pins that share the same X are routed backward, as ActiveLine does.
				if(startPoint.X<endPoint.X)
				{
					// A forward route starts with mid0 at the source block's horizontal centre.
					// flagA makes the first forward draw replace it with the midpoint between the
					// pins.
					mid0=(attachFromFB.FBRect.Right+attachFromFB.FBRect.Left)/2;
					flagA=true;
					flagB=false;

				}
				if(startPoint.X>=endPoint.X)
				{
					// Backward route: the wire leaves 15 past the source's right edge, crosses
					// midway between the source bottom and the target top, and enters 15 left of
					// the target.
					mid0=attachFromFB.FBRect.Right+MinCrossLenght;
					mid1=(attachFromFB.FBRect.Bottom+attachToFB.FBRect.Top)/2;
					mid2=attachToFB.FBRect.Left-MinCrossLenght;
					
					flagA=false;
					flagB=true;
				}																
			}
			else
			{
				// A loop back onto the same block runs 15 right of it, 15 above its top and 15
				// left of it. Both flags stay false, so these values are kept when drawn.
				mid0=attachFromFB.FBRect.Right+MinCrossLenght;
				mid1=attachFromFB.FBRect.Top-MinCrossLenght;
				mid2=attachFromFB.FBRect.Left-MinCrossLenght;
			}
			AddLine();
				
		}

		//Draw Connetion(5 lines)
		public override void Draw(Graphics g,DrawArea drawArea)
		{
			this.ActiveLine(g);
		}
		
		//Active 5 lines
		private void ActiveLine(Graphics g)
		{
			//Get Start and End Points
			startPoint = GetStartPoint(attachFromFB,attachFromNode);
			// Pins are re-read on every draw, so points set through MoveHandleTo are replaced
			// here.
			endPoint = GetEndPoint(attachToFB,attachToNode);

			Line Line1 = ((Line)lineList[0]);
			Line1.StartPoint = startPoint;

			Line Line2 = ((Line)lineList[1]);
			Line Line3 = ((Line)lineList[2]);
			Line Line4 = ((Line)lineList[3]);
			Line Line5 = ((Line)lineList[4]);
			Line5.EndPoint=endPoint;

			if(startPoint.X<endPoint.X)
			{
				//Crossing or not
				if(flagA){
					// Example: start (100, 50) and end (200, 120) give mid0 = 150 on the first
					// forward draw. Later draws keep mid0 so a dragged vertical stays put.
					mid0=(startPoint.X + endPoint.X) / 2;
					flagA=false;
				}
				flagB=true;

				//Line1
							Line1.MovedAble = false;
							Line1.EndPoint= new Point (mid0,startPoint.Y);

												
				//Line2									
							Line2.MovedAble = false;
							// In forward mode Line2 and Line4 collapse to points at the corners,
							// leaving a three-part step whose only draggable part is Line3.
							Line2.StartPoint = new Point (mid0,startPoint.Y);
							Line2.EndPoint = new Point(mid0,startPoint.Y);					


				//Line3
							Line3.MovedAble = true;
							Line3.StartPoint = new Point(mid0,startPoint.Y);
							Line3.EndPoint = new Point(mid0,endPoint.Y);				
							

				//Line4
							Line4.MovedAble = false;
							Line4.StartPoint = new Point(mid0,endPoint.Y);
							Line4.EndPoint = new Point(mid0,endPoint.Y);						
				//Line5
							Line5.MovedAble = false;
							Line5.StartPoint= new Point (mid0,endPoint.Y) ;
			}
			else
			{
				if(flagB)
				{
					// Example: start (300, 50) and end (100, 200) give mid0 = 315, mid1 = 125 and
					// mid2 = 85.
					mid0=startPoint.X+MinCrossLenght;
					mid1=(startPoint.Y+endPoint.Y)/2;
					mid2=endPoint.X-MinCrossLenght;
					flagB=false;
				}
				flagA=true;
				
				//Line1
				Line1.MovedAble = false;
				Line1.EndPoint= new Point (mid0,startPoint.Y);  

			
				//Line2
				Line2.MovedAble = true;
				Line2.StartPoint = new Point(mid0,startPoint.Y);
				Line2.EndPoint = new Point(mid0,mid1);

			
				//Line3
				Line3.MovedAble = true;
				Line3.StartPoint = new Point(mid0,mid1);
				Line3.EndPoint = new Point(mid2,mid1);

				//Line4
				Line4.MovedAble = true;
				Line4.StartPoint = new Point(mid2,mid1);
				Line4.EndPoint = new Point(mid2,endPoint.Y);				

				//Line5
				Line5.MovedAble = false;
				Line5.StartPoint= new Point(mid2,endPoint.Y) ;				
								
			}
				
			for(int i=0;i<lineList.Count;i++)										
			{							
				Line LineI = ((Line)lineList[i]);			
				LineI.Draw(g);	
			}
		} 

		//Add 5 lines into lineList
		public void AddLine(){
			
			Point FromPt=new Point(0,0);
			Point ToPt=new Point(0,0);
			// This branch only chooses the initial coordinates, because ActiveLine reassigns every
			// segment's points on each draw.
			if(startPoint.X<endPoint.X)
			{
				//Add Line1
				FromPt=new Point(startPoint.X,startPoint.Y);
				ToPt=new Point(mid0,startPoint.Y);
				Line Line1=new Line(FromPt,ToPt);
				Line1.MovedAble = false;
				this.lineList.Add(Line1);

				//Add Line2
				FromPt=new Point(mid0,startPoint.Y );
				ToPt=new Point(mid0,startPoint.Y);
				Line Line2=new Line(FromPt,ToPt);					
				Line2.MovedAble = false;
				this.lineList.Add(Line2);

				//Add Line3
				FromPt=new Point(mid0,startPoint.Y);
				ToPt=new Point(mid0,endPoint.Y );
				Line Line3=new Line(FromPt,ToPt);	
				Line3.MovedAble = true;
				this.lineList.Add(Line3);

				//Add Line4
				FromPt=new Point(mid0,endPoint.Y);
				ToPt=new Point(mid0,endPoint.Y);
				Line Line4=new Line(FromPt,ToPt);	
				Line4.MovedAble = false;				
				this.lineList.Add(Line4);

				//Add Line5
				FromPt=new Point(mid0,endPoint.Y);
				ToPt=new Point(endPoint.X,endPoint.Y);
				Line Line5=new Line(FromPt,ToPt);	
				Line5.MovedAble = false;					
				this.lineList.Add(Line5);
			}
			else
			{
				//Add Line1
				FromPt=new Point(startPoint.X,startPoint.Y);
				ToPt=new Point(mid0,startPoint.Y);
				Line Line1=new Line(FromPt,ToPt);
				Line1.MovedAble = false;
				this.lineList.Add(Line1);

				//Add Line2
				FromPt=new Point(mid0,startPoint.Y );
				ToPt=new Point(FromPt.X,mid1);
				Line Line2=new Line(FromPt,ToPt);	
				Line2.MovedAble = true;
				this.lineList.Add(Line2);

				//Add Line3
				FromPt=new Point(mid0,mid1);
				ToPt=new Point(mid2,mid1);
				Line Line3=new Line(FromPt,ToPt);	
				Line3.MovedAble = true;
				this.lineList.Add(Line3);

				//Add Line4
				FromPt=new Point(mid2,mid1);
				ToPt=new Point(mid2,endPoint.Y);
				Line Line4=new Line(FromPt,ToPt);	
				Line4.MovedAble = true;				
				this.lineList.Add(Line4);

				//Add Line5
				FromPt=new Point(mid2,endPoint.Y);
				ToPt=new Point(endPoint.X,endPoint.Y);
				Line Line5=new Line(FromPt,ToPt);	
				Line5.MovedAble = false;					
				this.lineList.Add(Line5);
			}
		}

//===============================================================================
		//Override DrawObject 3 methods
		public override int HandleCount
		{
			// Handle 1 is the source pin. GetHandle returns the target pin for any other number.
			get { return 2; }
		}
		
		public override Point GetHandle(int handleNumber)
		{
			if(handleNumber==1)
				return startPoint;
			else
				return endPoint;
		}

		public override int HitTest(Point point)
		{
			// Handles are tested first and only while selected, so a click on a pin returns its
			// handle number rather than 0.
			if(Selected)
			{
				for(int i=1;i<=HandleCount;i++)
					if(GetHandleRectangle(i).Contains(point))
						return i;
			}
			if(PointInObject(point))
				return 0;
			return -1;
		}

		public override bool PointInObject(Point point)
		{	
			bool found_flag = false ;

			if(lineList == null)
				return false ;
			for(int i=0;i<lineList.Count;i++)
			{
				Line theLine = (Line)lineList[i];
				found_flag = found_flag || theLine.PointNearLine(point) ;
			}
							
			return found_flag ;
		}

		public override bool IntersectsWith(Rectangle rectangle)
		{
			// Rectangle selection needs both pins inside the rectangle; the segments between them
			// are not checked.
			return (rectangle.Contains(startPoint) && rectangle.Contains(endPoint));
		}

		//Override DrawObject method
		public override void MoveHandleTo(Point point,int handleNumber)
		{
			if(handleNumber==1)
				startPoint=point;
			else
				endPoint=point;
		} 
//===============================================================================

		//Get Moving Cursor base on mouseDown point
		public Cursor GetMoveCursor(Point point)
		{
			if(GetSelectedLine(point)!=null)
				return GetSelectedLine(point).GetCursor(point);
			else
				return Cursors.Default;
		}

		//Get Moving Line Index base on mouseDown point 
		public int GetMoveLineIndex(Point point)
		{
			// Returns the first segment near the point in source-to-target order, or -1 when no
			// segment is near it.
			for(int i=0;i<lineList.Count;i++)
			{
				Line theLine = (Line)lineList[i];
				if(theLine.PointNearLine(point))
				{
					return i;
				}
			}
			return -1;
		}

		public Line GetSelectedLine(Point point)
		{
			for(int i=0;i<lineList.Count;i++)
			{
				Line theLine = (Line)lineList[i];
				if(theLine.PointNearLine(point))
				{
					return theLine;
				}
			}
			return null;
		}

		//Move Connection position
		public override void Move(int deltaX,int deltaY)
		{
			// Moving the whole wire shifts only its corners. The pins stay tied to their blocks,
			// so the end segments stretch.
			mid0+=deltaX;			
			mid1+=deltaY;			
			mid2+=deltaX;			

							
		} //end Move

		//Call Line.Move
		public void MoveLine(Point point,int lineIndex)
		{
			//Get Start and End Points
			startPoint = GetStartPoint(attachFromFB,attachFromNode);
			endPoint = GetEndPoint(attachToFB,attachToNode);

			// Uses the same direction test as ActiveLine, so each segment index maps to the mid it
			// controls in the current route. MovedAble is not consulted, and index 4 changes
			// nothing.
			if(startPoint.X<endPoint.X)
			{
				switch(lineIndex)
				{
					case 0:
						Mid0=point.X;
						break;
					case 1:
						Mid0=point.X;
						break;
					case 2:
						Mid0=point.X;
						break;
					case 3:
						break;
					case 4:
						break;
				} // end switch
			}			
			else
			{
				switch(lineIndex)
				{
					case 0:
						Mid0=point.X;
						break;
					case 1:
						Mid0=point.X;
						break;
					case 2:
						Mid1=point.Y;
						break;
					case 3:
						Mid2=point.X;
						break;
					case 4:
						break;
				} // end switch
				
			}
			
		} // end MoveLine
		//Get Output Point from FBObject
		public Point GetStartPoint(FBObject fromFB,int fromNode)
		{
			if(fromFB!=null)
			{
				// The loop returns on its first pass, so it only checks that the block has an
				// output. A null block, an empty list or a negative node falls back to the stored
				// startPoint, which is (0, 0) before its first assignment.
				for(int i=0;i<fromFB.OutNodeList.Count;i++)
		  	  {
					if(fromNode>=0)
						return fromFB.LinkOutPoint(fromNode);
				}
			} 
			return startPoint;
		}
		
		//Get Input Point from FBObject
		public Point GetEndPoint(FBObject toFB,int toNode)
		{
			if(toFB!=null)
			{
				// Same pattern for inputs: a non-empty list and a non-negative node return
				// LinkInPoint, and anything else returns the stored endPoint.
				for(int i=0;i<toFB.InNodeList.Count;i++)
				{
					if(toNode>=0)
						return toFB.LinkInPoint(toNode);
				}
			}
			return endPoint;
		}
	}
}
