using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenleVan
{
	/// <summary>
	/// The base class for all the objects being drawn.
	/// Subclasses can override various virtual members:
	/// - the Draw method, which is how you draw yourself
	/// - the HitTest method, which should determine whether
	///   the specified point is "on" the object in question.
	/// Subclasses who want to use handles for resizing
	/// objects can optionally override the HandleCount property,
	/// the GetHandle method, the GetHandleRectangle method,
	/// the DrawTracker method, the HitTest method, and the
	/// MoveHandleTo method.
	/// </summary>
	[Serializable]
	public abstract class DrawObject
	{
            // Whether this object is selected.
			private bool selected = false;
            // Colors used when instantiating a new object of this class.
            private static Color lastUsedColor = Color.Black;
            /// <summary>
            /// Each new object copies the static last-used color and pen width in Initialize, so
            /// settings carry over to the next object created.
            /// </summary>
            private Color color;
            private static int lastUsedPenWidth = 1;
            private int penWidth;
			private System.Drawing.Rectangle fbRect; 
			private string objName;
			private GlobalParam.ObjectType objectType;
            private uint id;
            // One generator, seeded once, serves every ID, so calls within one clock tick don't
            // share a seed.
            private static Random idRandom = new Random();

			// Whether this object is currently selected.
			public bool Selected
			{
				get{return selected;}
				set{selected = value;}
			}
			// The DrawObject base class defines some properties you can set yourself.
			public System.Drawing.Color Color
			{
				get{return color;}
				set{color = value;}
			}

			public int PenWidth
			{
				get{return penWidth;}
				set{penWidth = value;}
			}
			
			public static Color LastUsedColor
			{
				get{return lastUsedColor;}
				set{lastUsedColor = value;}
			}
			
			public static int LastUsedPenWidth
			{
				get{return lastUsedPenWidth;}
				set{lastUsedPenWidth = value;}
			}
			
			public System.Drawing.Rectangle FBRect
			{
				get{return fbRect;}
				set{fbRect = value;}
			}

			public string ObjName
			{
				get{return objName;}
				set{objName = value;}
			}

			public GlobalParam.ObjectType ObjectType
			{
				get{return objectType;}
				set{objectType= value;}
			}

			public uint ID
			{
				get{return id;}
				set{id = value;}
			}

			// Can be overridden to draw things differently.
			public virtual void Draw(System.Drawing.Graphics g,DrawArea drawArea)
			{
			}
			// HitTest can be overridden to do hit-testing differently.
			// If the point is on the object, it returns a value >= 0.
			// Otherwise it returns -1.
			public virtual int HitTest(System.Drawing.Point point){
				return -1;
			}

			// Returns true if the point is inside the object, or
			// false otherwise.
			public virtual bool PointInObject(System.Drawing.Point point){
				return false;
			}

			// The base class also defines virtual properties that
			// any subclasses might want to override.
			public virtual int HandleCount
			{
				get{return 0;}
			}

			public virtual System.Drawing.Point GetHandle(int handleNumber){
				return new System.Drawing.Point(0,0);
			}

			public virtual Rectangle GetHandleRectangle(int handleNumber){
				Point point = GetHandle(handleNumber);
				// A 7x7 square centered on the handle point, e.g. a handle at (10,20) gives the
				// rectangle (7,17,7,7).
				return new Rectangle(point.X - 3,point.Y - 3,7,7);
			}

			public virtual Cursor GetHandleCursor(int handleNumber){
				return Cursors.Default;
			}

			public virtual void DrawTracker(System.Drawing.Graphics g,DrawArea drawArea)
			{
				if (!Selected)
					return;
			
				SolidBrush brush = new SolidBrush(Color.Black);
				if (drawArea.Focused)
					brush.Color = Color.Black;
				else
					brush.Color = Color.Gray;

				// Handles are numbered from 1 to HandleCount inclusive, so subclasses must accept
				// 1-based numbers.
				for (int i = 1;i <= HandleCount;i++){
					g.FillRectangle(brush,GetHandleRectangle(i));
				}
				// The brush is disposed by hand, so an exception inside the loop would leave it
				// undisposed.
				brush.Dispose();
			}

			public virtual bool IntersectsWith(System.Drawing.Rectangle rectangle){return false;}
			public virtual void Move(int deltaX,int deltaY){}
			public virtual void MoveHandleTo(System.Drawing.Point point,int handleNumber){}
			public virtual void Normalize(){}

			public void GenerateID(GlobalParam.ObjectType type)
			{
				// Next returns 10000 to 99999, always five digits, so the random part never spills
				// into the prefix digits.
				int tmpID = idRandom.Next(10000,100000);
				int prefix;
				switch(type)
				{
					case GlobalParam.ObjectType.FunctionBlock:
						prefix = 211;
						break;
					case GlobalParam.ObjectType.Connection:
						prefix = 212;
						break;
					default :
						prefix = 244;
						break;
				}
				// The prefix sits above the five random digits, e.g. 211 and 12345 give 21112345,
				// which fits easily in an int.
				int intID = prefix * 100000 + tmpID;
				id = (uint)intID;
			}
        
            protected void Initialize(){
                color = lastUsedColor;
                this.penWidth = LastUsedPenWidth;
            }
	}
}
