/*
 * A single-input block typed NEG, with an input IN_D and an output OUT_D. Neither pin is given a
 * value type, so both stay at the default. Draw refreshes each pin's rectangle from the block
 * before painting it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace RenleVan
{
    [Serializable]
    public class NEG_FB : FBObject
    {
        public NEG_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName();
            // One input node, so the block is sized for one pin.
            InCount = 1;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // Sized by InCount: 40+8+0 = 48 pixels high.
            int height = 40 + GlobalParam.nodeHeight * System.Math.Max(InCount, OutCount)
                + GlobalParam.nodeHeight * (System.Math.Max(InCount, OutCount) - 1);

            FBRect = new Rectangle(point.X, point.Y, width, height);

            FBType = GlobalParam.FBType.NEG;
            // The pin name has no number suffix, unlike the looped names in the two-input blocks.
            InNodeObject inNode = new InNodeObject(FBRect, 1, "IN_D");
            InNodeList.Add(inNode);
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
                // Pins hold their own copy of the rectangle, so this copy keeps them aligned after
                // the block is dragged.
                inNode.FBRect = FBRect;
                inNode.Draw(g, drawArea);
            }

            OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
            outNode.FBRect = FBRect;
            outNode.Draw(g, drawArea);
        }
    }
}
