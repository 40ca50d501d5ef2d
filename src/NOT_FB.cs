/*
 * A NOT block with one DIGITAL input, IN_D1, and one DIGITAL output, OUT_D, sized 100 by 48
 * pixels. Draw paints the background, then each pin after copying the block's current rectangle
 * into it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace RenleVan
{
    [Serializable]
    public class NOT_FB :FBObject
    {
        /// <summary>
        /// Construct function
        /// 
        /// </summary>
        /// <param name="point">开始绘制坐标</param>
        public NOT_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName();

            InCount = 1;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            int height = 40 + GlobalParam.nodeHeight * System.Math.Max(InCount, OutCount)
                + GlobalParam.nodeHeight * (System.Math.Max(InCount, OutCount) - 1);

            FBRect = new Rectangle(point.X, point.Y, width, height);

            //FBType
            FBType = GlobalParam.FBType.NOT;

            // The loop runs once, so the input is named IN_D1 and is pin number 1.
            for (int iCount = 1; iCount <= InCount; iCount++)
            {
                string nodeName = "IN_D" + iCount.ToString();
                InNodeObject inNode = new InNodeObject(FBRect, iCount, nodeName);
                InNodeList.Add(inNode);
                inNode.ValueType = GlobalParam.ValueType.DIGITAL;
            }
            OutNodeObject outNode = new OutNodeObject(FBRect, 1, "OUT_D");
            OutNodeList.Add(outNode);
            outNode.ValueType = GlobalParam.ValueType.DIGITAL;
        }

        //FBObject Draw. called by Draw Area.
        public override void Draw(System.Drawing.Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);

            for (int i = 0; i < InNodeList.Count; i++)
            {
                InNodeObject inNode = (InNodeObject)InNodeList[i];
                // Each pin's rectangle copy is refreshed here, so the pins move together with the
                // block.
                inNode.FBRect = FBRect;
                inNode.Draw(g, drawArea);
            }

            OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
            outNode.FBRect = FBRect;
            outNode.Draw(g, drawArea);
        }
    }
}
