/*
 * Builds a block with a single input node and no outputs, and draws it as the shared frame plus
 * that input. Node names are numbered from 1.
 */
using System;
using System.Drawing;

namespace RenleVan
{
	[Serializable]
	public class ACT_FB : FBObject
	{
		public ACT_FB(System.Drawing.Point point,DrawArea drawArea)
		{
			ObjName = drawArea.CreateObjName();

			InCount = 1;   // access_num
			OutCount = 0;
			int FBWidth = GlobalParam.FBWidth;
			int FBHeight = 40 + GlobalParam.nodeHeight * Math.Max(InCount,OutCount) + GlobalParam.nodeHeight * (Math.Max(InCount,OutCount) - 1);

			FBRect = new Rectangle(point.X,point.Y,FBWidth,FBHeight);

			FBType = GlobalParam.FBType.ACT;

			string nodeName;
			for (int i = 1;i <= InCount;i ++)
			{
				nodeName = "IN_D" + i.ToString();
				InNodeObject InNode = new InNodeObject(FBRect,i,nodeName);
				InNodeList.Add(InNode);
			}
		}

		public override void Draw(System.Drawing.Graphics g,DrawArea drawArea)
		{
			DrawBackground(InCount,OutCount,g);
			for (int i = 0;i < InNodeList.Count;i++)
			{
				InNodeObject InNode = (InNodeObject)InNodeList[i];
				// Copies the block's current rectangle to the node before drawing, so the node
				// follows moves and resizes.
				InNode.FBRect = FBRect;
				InNode.Draw(g,drawArea);
			}
		}
	}
}
