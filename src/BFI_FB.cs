/*
 * Block with sixteen inputs, IN_D1 to IN_D16, and three outputs: OUT_D, FIRST_OUT and INIT_OUT.
 * The constructor sizes the rectangle from the node count and builds the nodes. Draw repaints the
 * body and then every node at the block's current position.
 */
using System;
using System.Drawing;

namespace RenleVan
{
	[Serializable]
	public class BFI_FB : FBObject 
	{
		public BFI_FB(Point point,DrawArea drawArea)
		{
			ObjName=drawArea.CreateObjName();
			InCount = 16 ;
			OutCount= 3	 ;
			int FBWidth = GlobalParam.FBWidth ;
			// Height is 40 plus nodeHeight for each of the larger side's n nodes and for each of
			// the n-1 gaps between them, so 16 inputs give 40 + 31 × nodeHeight.
			int FBHeight = 40+GlobalParam.nodeHeight* System.Math.Max(InCount,OutCount)+GlobalParam.nodeHeight*(System.Math.Max(InCount,OutCount)-1);
			FBRect = new Rectangle (point.X,point.Y,FBWidth,FBHeight); 
			FBType = GlobalParam.FBType.BFI;

			//set each node attribute
			string NodeName;
			int i;
			for(i=1;i<=InCount;i++)
			{
				NodeName = "IN_D" + i.ToString();
				InNodeObject innode = new InNodeObject(FBRect,i,NodeName);
				InNodeList.Add(innode);
			}

			// The second argument is the 1-based position slot, matching the numbering of the
			// inputs.
			OutNodeObject outnode = new OutNodeObject (FBRect,1,"OUT_D");
			OutNodeList.Add(outnode);

			OutNodeObject outnode2 = new OutNodeObject (FBRect,2,"FIRST_OUT");
			OutNodeList.Add(outnode2);

			OutNodeObject outnode3	= new OutNodeObject (FBRect,3,"INIT_OUT");
			OutNodeList.Add(outnode3);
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
				// Rectangle is a struct, so each node holds its own copy. Refreshing it here makes
				// the pins follow a moved block.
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
