/*
 * Builds a block with two DIGITAL inputs, IN_D1 and IN_D2, and one DIGITAL output, OUT_D, and
 * draws the frame followed by the inputs and the output.
 */
using System;
using System.Drawing;

namespace RenleVan
{
	[Serializable]
	public class AND_FB : FBObject
	{
		public AND_FB(System.Drawing.Point point,DrawArea drawArea)
		{
			ObjName = drawArea.CreateObjName();
			InCount = 2;
			OutCount = 1;
			int FBWidth = GlobalParam.FBWidth;
			// Two inputs give max 2, so the height is 40 + 3 * nodeHeight, and the extra node
			// height spaces the two inputs apart.
			int FBHeight = 40 + GlobalParam.nodeHeight * Math.Max(InCount,OutCount) + GlobalParam.nodeHeight * (Math.Max(InCount,OutCount) - 1);

			FBRect = new System.Drawing.Rectangle(point.X,point.Y,FBWidth,FBHeight);

			FBType = GlobalParam.FBType.AND;

			string nodeName;
			for (int i = 1;i <= InCount;i ++)
			{
				nodeName = "IN_D" + i.ToString();
				InNodeObject InNode = new InNodeObject(FBRect,i,nodeName);
				InNodeList.Add(InNode);
				InNode.ValueType = GlobalParam.ValueType.DIGITAL;
			}

			for (int i = 1;i <= OutCount;i ++)
			{
				nodeName = "OUT_D";
				OutNodeObject OutNode = new OutNodeObject(FBRect,i,nodeName);
				OutNodeList.Add(OutNode);
				OutNode.ValueType = GlobalParam.ValueType.DIGITAL;
			}
		}
		
		public override void Draw(System.Drawing.Graphics g,DrawArea drawArea)
		{
			DrawBackground(InCount,OutCount,g);
			for (int i = 0;i < InNodeList.Count;i++)
			{
				InNodeObject InNode = (InNodeObject)InNodeList[i];
				// Each node gets the current rectangle before drawing, since the block may have
				// moved since construction.
				InNode.FBRect = FBRect;
				InNode.Draw(g,drawArea);
			}

			OutNodeObject OutNode = (OutNodeObject)OutNodeList[0];
			OutNode.FBRect = FBRect;
			OutNode.Draw(g,drawArea);
		}
	}
}
