/*
 * Source block with no inputs and a single output, OUT_D. Its height uses n = 1, giving 40 +
 * nodeHeight. Draw repaints the body and then that one output.
 */
using System;
using System.Drawing;

namespace RenleVan
{
	[Serializable]
	public class CND_FB : FBObject 
	{
		public CND_FB(Point point,DrawArea drawArea)
		{
			ObjName = drawArea.CreateObjName();
      InCount = 0 ;
      OutCount= 1	 ;
      int FBWidth = GlobalParam.FBWidth ;
      int FBHeight = 40+GlobalParam.nodeHeight* System.Math.Max(InCount,OutCount)+GlobalParam.nodeHeight*(System.Math.Max(InCount,OutCount)-1);
      FBRect = new Rectangle (point.X,point.Y,FBWidth,FBHeight); 
      FBType = GlobalParam.FBType.CND;

      OutNodeObject outnode = new OutNodeObject (FBRect,1,"OUT_D");
      OutNodeList.Add(outnode);
		}
    /***************************************/	
		//Draw FB
		public override void Draw(Graphics g,DrawArea drawArea)
		{
			DrawBackground(InCount,OutCount,g);
				
			//Diagram Output Node			
      OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
      // Draw reads index 0 directly, relying on the constructor having added exactly one output.
      outNode.FBRect = FBRect ;
      outNode.Draw (g,drawArea);		
		}		
		/***************************************/
	}
}
