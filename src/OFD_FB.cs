/*
 * A block typed OFD with a digital input IN_D, a second input TIME, and an output OUT_D. It is 64
 * pixels high for its two pin rows. No value types are set. Draw updates each pin's rectangle
 * before drawing it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace RenleVan
{
    [Serializable]
    public class OFD_FB : FBObject
    {
        public OFD_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName();
            InCount = 2;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            int height = 40 + GlobalParam.nodeHeight * System.Math.Max(InCount, OutCount)
                + GlobalParam.nodeHeight * (System.Math.Max(InCount, OutCount) - 1);

            FBRect = new Rectangle(point.X, point.Y, width, height);

            FBType = GlobalParam.FBType.OFD;
            InNodeObject inNode = new InNodeObject(FBRect, 1, "IN_D");
            InNodeList.Add(inNode);
            // TIME is pin number 2, so it sits 16 pixels below IN_D.
            InNodeObject inNode2 = new InNodeObject(FBRect, 2, "TIME");
            InNodeList.Add(inNode2);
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
                // The pins keep copies of the rectangle, so they follow the block only through
                // this assignment.
                inNode.FBRect = FBRect;
                inNode.Draw(g, drawArea);
            }

            OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
            outNode.FBRect = FBRect;
            outNode.Draw(g, drawArea);
        }
    }
}
