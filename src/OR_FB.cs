/*
 * An OR block with two inputs, IN_D1 and IN_D2, and one output, OUT_D. No value types are
 * assigned, so the pins keep the default. The block is 64 pixels high. Draw refreshes the pins'
 * rectangle copies from the block before painting them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace RenleVan
{
    [Serializable]
    public class OR_FB : FBObject
    {
        /// <summary>
        /// Construct function
        /// 
        /// </summary>
        /// <param name="point">开始绘制坐标</param>
        public OR_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName();
            InCount = 2;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            int height = 40 + GlobalParam.nodeHeight * System.Math.Max(InCount, OutCount)
                + GlobalParam.nodeHeight * (System.Math.Max(InCount, OutCount) - 1);

            FBRect = new Rectangle(point.X, point.Y, width, height);

            FBType = GlobalParam.FBType.OR;

            // Pins are numbered from 1 to match InNodeObject's layout, which subtracts 1 when
            // positioning.
            for (int iCount = 1; iCount <= InCount; iCount++)
            {
                string nodeName = "IN_D" +iCount.ToString();
                InNodeObject inNode = new InNodeObject(FBRect, iCount, nodeName);
                InNodeList.Add(inNode);
            }
            OutNodeObject outNode = new OutNodeObject(FBRect, 1, "OUT_D");
            OutNodeList.Add(outNode);
        }

        //FBObject Draw. called by Draw Area.
        public override void Draw(System.Drawing.Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);

            for (int i = 0; i < InNodeList.Count; i++)
            {
                InNodeObject inNode = (InNodeObject)InNodeList[i];
                // This copy keeps each pin attached to the block after a move.
                inNode.FBRect = FBRect;
                inNode.Draw(g, drawArea);
            }

            OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
            outNode.FBRect = FBRect;
            outNode.Draw(g, drawArea);
        }
    }
}
