/*
 * A multiply block with two DOUBLE inputs, IN1 and IN2, and one DOUBLE output, OUT. It takes its
 * name from drawArea and is sized for two pin rows. Draw paints the background, then each pin
 * after handing it the block's current rectangle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace RenleVan
{
    [Serializable]
    public class MUL_FB : FBObject
    {
        /// <summary>
        /// Construct function
        /// 
        /// </summary>
        /// <param name="point">开始绘制坐标</param>
        public MUL_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName();

            InCount = 2;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // With two pins the height is 40 + 8×2 + 8×1 = 64 pixels, which gives each extra pin
            // 16 pixels, matching the pin spacing.
            int height = 40 + GlobalParam.nodeHeight * System.Math.Max(InCount, OutCount)
                + GlobalParam.nodeHeight * (System.Math.Max(InCount, OutCount) - 1);

            FBRect = new Rectangle(point.X, point.Y, width, height);

            //FBType
            FBType = GlobalParam.FBType.MUL;

            for (int iCount = 1; iCount <= InCount; iCount++)
            {
                string nodeName = "IN" +iCount.ToString();
                InNodeObject inNode = new InNodeObject(FBRect, iCount, nodeName);
                InNodeList.Add(inNode);
                inNode.ValueType = GlobalParam.ValueType.DOUBLE;
            }
            OutNodeObject outNode = new OutNodeObject(FBRect, 1, "OUT");
            OutNodeList.Add(outNode);
            outNode.ValueType = GlobalParam.ValueType.DOUBLE;
        }

        //FBObject Draw. called by Draw Area.
        public override void Draw(System.Drawing.Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);

            for (int i = 0; i < InNodeList.Count; i++)
            {
                InNodeObject inNode = (InNodeObject)InNodeList[i];
                // Each pin keeps its own copy of the rectangle, so this refresh keeps the pins in
                // place after the block has been moved.
                inNode.FBRect = FBRect;
                inNode.Draw(g, drawArea);
            }

            OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
            outNode.FBRect = FBRect;
            outNode.Draw(g, drawArea);
        }
    }
}
