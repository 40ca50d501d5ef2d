/*
 * Block with no inputs and one output, OUT_D, whose ValueType is set to DIGITAL. The constructor
 * sizes it for a single node, 40 + nodeHeight high. Draw repaints the body and then that output.
 */
using System;
using System.Drawing;

namespace RenleVan
{
	[ Serializable ]
  public class DINPARAM_FB : FBObject
	{
		public DINPARAM_FB(Point point,DrawArea drawArea)
		{
			ObjName = drawArea.CreateObjName();
			InCount = 0 ;
			OutCount= 1	 ;
			int FBWidth = GlobalParam.FBWidth ;
			int FBHeight = 40+GlobalParam.nodeHeight* System.Math.Max(InCount,OutCount)+GlobalParam.nodeHeight*(System.Math.Max(InCount,OutCount)-1);
			FBRect = new Rectangle (point.X,point.Y,FBWidth,FBHeight); 
			FBType = GlobalParam.FBType.DINPARAM;

		
			OutNodeObject outnode = new OutNodeObject (FBRect,1,"OUT_D");
			OutNodeList.Add(outnode);
			outnode.ValueType=GlobalParam.ValueType.DIGITAL;


		}
		/***************************************/	
		//Draw FB
		public override void Draw(Graphics g,DrawArea drawArea)
		{
			DrawBackground(InCount,OutCount,g);

			//Diagram Output Node
			OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
			// The node's rectangle is refreshed before drawing, which keeps the pin on the block
			// after it moves.
			outNode.FBRect = FBRect ;
			outNode.Draw (g,drawArea);		
		}		
		/***************************************/		
	}
}
