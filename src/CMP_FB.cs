/*
 * Block with two inputs, IN_D1 and IN_D2, and three outputs named GT, EQ and LT in positions 1 to
 * 3. The constructor lays out the rectangle and nodes. Draw repaints the body and then both node
 * lists.
 */
using System;
using System.Drawing;

namespace RenleVan
{
	[Serializable]
	public class CMP_FB : FBObject 
	{
		public CMP_FB(Point point,DrawArea drawArea)
		{
			ObjName = drawArea.CreateObjName();
      InCount = 2 ;
      OutCount= 3	 ;
      int FBWidth = GlobalParam.FBWidth ;
      // The three outputs outnumber the two inputs, so n = 3 and the height is 40 + 5 ×
      // nodeHeight.
      int FBHeight = 40+GlobalParam.nodeHeight* System.Math.Max(InCount,OutCount)+GlobalParam.nodeHeight*(System.Math.Max(InCount,OutCount)-1);
      FBRect = new Rectangle (point.X,point.Y,FBWidth,FBHeight); 
      FBType = GlobalParam.FBType.CMP;

      //set each node attribute
      string NodeName;
      int i;
      for(i=1;i<=InCount;i++)
      {
        NodeName = "IN_D" + i.ToString();
        InNodeObject innode = new InNodeObject(FBRect,i,NodeName);
        InNodeList.Add(innode);
      }

      // Output positions are 1-based, like the inputs, and this order fixes GT, EQ and LT to slots
      // 1, 2 and 3.
      OutNodeObject outnode = new OutNodeObject (FBRect,1,"GT");
      OutNodeList.Add(outnode);

      OutNodeObject outnode2 = new OutNodeObject (FBRect,2,"EQ");
      OutNodeList.Add(outnode2);
      OutNodeObject outnode3	= new OutNodeObject (FBRect,3,"LT");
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
				inNode.FBRect = FBRect ;
				inNode.Draw (g,drawArea);
			}
			//Diagram Output Node
			for(int j=0;j<OutNodeList.Count;j++)
			{
				OutNodeObject outNode = (OutNodeObject)OutNodeList[j];
				// Each node's copy of the block rectangle is updated before drawing, so its pin
				// moves with the block.
				outNode.FBRect = FBRect ;
				outNode.Draw (g,drawArea);
			}							
		}		
		/***************************************/	
	}
}
