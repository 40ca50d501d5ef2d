/*
 * Block with one input, IN_D1, and sixteen outputs, OUT_D1 to OUT_D16. The constructor sizes the
 * rectangle and creates the nodes with 1-based positions. Draw repaints the body and then each
 * node.
 */
using System;
using System.Drawing;

namespace RenleVan
{
	[Serializable]
	public class BFO_FB:FBObject
	{
	
		public BFO_FB(Point point,DrawArea drawArea)
		{
			ObjName=drawArea.CreateObjName();
			InCount=1;
			OutCount=16;
			int FBWidth=GlobalParam.FBWidth;
			// The sixteen outputs set n = 16, so the height is 40 + 31 × nodeHeight, the same as
			// the sixteen-input block.
			int FBHeight = 40+GlobalParam.nodeHeight* System.Math.Max(InCount,OutCount)+GlobalParam.nodeHeight*(System.Math.Max(InCount,OutCount)-1);
			FBRect=new Rectangle(point.X,point.Y,FBWidth,FBHeight);
			FBType =GlobalParam.FBType.BFO; 

			//set each node attribute
			string NodeName;
			int i;
			for(i=1;i<=InCount;i++)
			{
				NodeName="IN_D"+i.ToString();
				InNodeObject innode=new InNodeObject(FBRect,i,NodeName);
				InNodeList.Add(innode);
			}
			int j;
			for(j=1;j<=OutCount;j++)
			{
				NodeName="OUT_D"+j.ToString();
				OutNodeObject outnode=new OutNodeObject (FBRect,j,NodeName);
				OutNodeList.Add(outnode);
			}
		}

		/***************************************/	
		//Draw FB
		public override void Draw(Graphics g,DrawArea drawArea)
		{
			DrawBackground(InCount,OutCount,g);
			
			//Draw Input Node
			for(int i=0;i<InNodeList.Count;i++)
			{
				InNodeObject inNode = (InNodeObject)InNodeList[i];
				// Each node's rectangle is re-synced before drawing, which keeps the pins aligned
				// after the block is moved.
				inNode.FBRect = FBRect ;
				inNode.Draw (g,drawArea);
			}
			//Diagram Output Node
			for(int j=0;j<OutNodeList.Count;j++)
			{
				OutNodeObject outNode = (OutNodeObject)OutNodeList[j];
				outNode.FBRect = FBRect ;
				outNode.Draw (g,drawArea);
			}					
		}		
		/***************************************/
	}
}
