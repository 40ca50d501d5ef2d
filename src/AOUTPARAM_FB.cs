/*
 * Builds a block with one DOUBLE input named IN1 and one DOUBLE output named OUT, drawing the
 * shared frame, the input, then the output.
 */
using System;
using System.Drawing;

namespace RenleVan
{
	[Serializable]
	public class AOUTPARAM_FB : FBObject
	{
		public AOUTPARAM_FB(System.Drawing.Point point,DrawArea drawArea)
		{
			ObjName = drawArea.CreateObjName();

			InCount = 1;
			OutCount = 1;
			int FBWidth = GlobalParam.FBWidth;
			// With one node on each side max is 1, so the height is 40 plus a single node height
			// and there is no gap between nodes.
			int FBHeight = 40 + GlobalParam.nodeHeight * Math.Max(InCount,OutCount) + GlobalParam.nodeHeight * (Math.Max(InCount,OutCount) - 1);

			FBRect = new System.Drawing.Rectangle(point.X,point.Y,FBWidth,FBHeight);

			FBType = GlobalParam.FBType.AOUTPARAM;

			string nodeName;
			for (int i = 1;i <= InCount;i ++)
			{
				nodeName = "IN" + i.ToString();
				InNodeObject InNode = new InNodeObject(FBRect,i,nodeName);
				InNodeList.Add(InNode);
				InNode.ValueType = GlobalParam.ValueType.DOUBLE;
			}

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
			for (int i = 0;i < InNodeList.Count;i++)
			{
				InNodeObject InNode = (InNodeObject)InNodeList[i];
				InNode.FBRect = FBRect;
				InNode.Draw(g,drawArea);
			}

			// Draws only the first output, the single one the constructor adds, and refreshes its
			// rectangle first so it follows moves.
			OutNodeObject OutNode = (OutNodeObject)OutNodeList[0];
			OutNode.FBRect = FBRect;
			OutNode.Draw(g,drawArea);
		}
	}
}
