/*
 * Builds a block with no inputs and one DOUBLE output named OUT, and draws only its frame and that
 * output.
 */
using System;
using System.Drawing;

namespace RenleVan
{
	[Serializable]
	public class AINPARAM_FB : FBObject
	{
		public AINPARAM_FB(System.Drawing.Point point,DrawArea drawArea)
		{
			ObjName = drawArea.CreateObjName();

			InCount = 0;
			OutCount = 1;
			int FBWidth = GlobalParam.FBWidth;
			// With zero inputs and one output, max is 1, so the height is 40 plus one node height.
			int FBHeight = 40 + GlobalParam.nodeHeight * Math.Max(InCount,OutCount) + GlobalParam.nodeHeight * (Math.Max(InCount,OutCount) - 1);

			FBRect = new System.Drawing.Rectangle(point.X,point.Y,FBWidth,FBHeight);

			FBType = GlobalParam.FBType.AINPARAM;

			string nodeName;

			for (int i = 1;i <= OutCount;i ++)
			{
				nodeName = "OUT";
				OutNodeObject OutNode = new OutNodeObject(FBRect,i,nodeName);
				OutNodeList.Add(OutNode);
				OutNode.ValueType = GlobalParam.ValueType.DOUBLE;
			}
		}
		public override void Draw(System.Drawing.Graphics g,DrawArea drawArea)
		{
			DrawBackground(InCount,OutCount,g);
			OutNodeObject OutNode = (OutNodeObject)OutNodeList[0];
			// Refreshes the output's rectangle so it tracks the block after a move.
			OutNode.FBRect = FBRect;
			OutNode.Draw(g,drawArea);
		}
	}
}
