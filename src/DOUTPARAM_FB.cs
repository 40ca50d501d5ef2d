/*
 * Defines the DOUTPARAM function block, which has a single DIGITAL input named IN_D1 and a DIGITAL
 * output named OUT_D. The constructor names the block, sizes it and builds both nodes against its
 * rectangle. Draw paints the background and then each node, after copying the block's current
 * rectangle into the node. DrawArea_DragDrop creates this block when the active type is DOUTPARAM.
 */
using System;
using System.Drawing;

namespace RenleVan
{
    /// <summary>
    /// DOUTPARAM_FB
    /// </summary>
    [Serializable]
    public class DOUTPARAM_FB : FBObject
    {
        #region Constructor
        public DOUTPARAM_FB(Point point, DrawArea drawArea)
        {
            // The name comes from the area's active block type, so a DOUTPARAM drop yields
            // DOUTPARAM plus the lowest free number.
            ObjName = drawArea.CreateObjName();
            InCount = 1;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // With one node on each side the larger count is 1, so height is 40 + nodeHeight +
            // 0×nodeHeight, that is 40 + nodeHeight.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount) - 1);
            FBRect = new Rectangle(point.X, point.Y, width, height);

            FBType = GlobalParam.FBType.DOUTPARAM;

            string s;
            InNodeObject inNodeObject;
            for (int i = 1; i <= InCount; i++)
            {
                s = "IN_D" + i;
                inNodeObject = new InNodeObject(FBRect, i, s);
                InNodeList.Add(inNodeObject);
                inNodeObject.ValueType = GlobalParam.ValueType.DIGITAL;
            }

            OutNodeObject outNodeObject = new OutNodeObject(FBRect, 1, "OUT_D");
            OutNodeList.Add(outNodeObject);
            outNodeObject.ValueType = GlobalParam.ValueType.DIGITAL;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Draw
        /// </summary>
        public override void Draw(Graphics g, DrawArea drawArea)
        {
            DrawBackground(this.InCount, this.OutCount, g);

            InNodeObject inNode;
            for (int i = 0; i < InNodeList.Count; i++)
            {
                inNode = (InNodeObject)InNodeList[i];
                // Rectangle is copied by value, so the node's rectangle is refreshed from the
                // block on every draw.
                inNode.FBRect = this.FBRect;
                inNode.Draw(g, drawArea);
            }

            // The block has one output, at index 0.
            OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
            outNode.FBRect = FBRect;
            outNode.Draw(g, drawArea);
        }//end of Draw()  
        #endregion
    }
}
