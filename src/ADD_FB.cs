/*
 * Builds a block with two inputs and one output, all typed DOUBLE, and draws the frame, both
 * inputs and then the output. Inputs are named IN1 and IN2, and the output is OUT.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenleVan
{
	[Serializable]
	public class ADD_FB  : FBObject
	{
		public ADD_FB(System.Drawing.Point point,DrawArea drawArea)
		{
			ObjName = drawArea.CreateObjName();

			InCount = 2;
			OutCount = 1;
			int FBWidth = GlobalParam.FBWidth;
			// Height grows with the larger node count. For two inputs max is 2, giving 40 + 3 *
			// nodeHeight, which leaves one node height of gap between the nodes.
			int FBHeight = 40 + GlobalParam.nodeHeight * Math.Max(InCount,OutCount) + GlobalParam.nodeHeight * (Math.Max(InCount,OutCount) - 1);

			FBRect = new System.Drawing.Rectangle(point.X,point.Y,FBWidth,FBHeight);

			FBType = GlobalParam.FBType.ADD;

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

			// Only the first output is drawn, and the constructor creates exactly one.
			OutNodeObject OutNode = (OutNodeObject)OutNodeList[0];
			OutNode.FBRect = FBRect;
			OutNode.Draw(g,drawArea);
		}
	}
}
