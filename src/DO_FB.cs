/*
 * Defines the DO function block, which has one DIGITAL input named IN_D1 and one DIGITAL output
 * named OUT_D. The constructor takes its name from the drawing area, sizes the rectangle from the
 * node counts and attaches both nodes. Draw paints the background and then redraws each node
 * against the block's current rectangle. DrawArea_DragDrop builds this block when the active type
 * is DO.
 */
using System;
using System.Drawing;

namespace RenleVan
{
    /// <summary>
    /// DO_FB
    /// </summary>
    [Serializable]
    public class DO_FB : FBObject
    {
        #region Constructor
        public DO_FB(Point point, DrawArea drawArea)
        {
            // CreateObjName uses the area's active type as the prefix. A DO drop therefore gives
            // names such as DO1 or DO2, whichever number is free first.
            ObjName = drawArea.CreateObjName();
            InCount = 1;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // Both counts are 1, so height is 40 + nodeHeight × 1 + nodeHeight × 0, that is 40 +
            // nodeHeight.
            int height = 40+GlobalParam.nodeHeight*(Math.Max(InCount,OutCount))+GlobalParam.nodeHeight*(Math.Max(InCount,OutCount)-1);
            FBRect = new Rectangle(point.X,point.Y,width,height);

            FBType = GlobalParam.FBType.DO;

            string s;
            InNodeObject inNodeObject;
            for (int i=1;i<=InCount;i++)
            {
                s = "IN_D" + i;
                inNodeObject = new InNodeObject(FBRect,i,s);
                InNodeList.Add(inNodeObject);
                inNodeObject.ValueType = GlobalParam.ValueType.DIGITAL;
            }

            OutNodeObject outNodeObject = new OutNodeObject(FBRect,1,"OUT_D");
            OutNodeList.Add(outNodeObject);
            outNodeObject.ValueType = GlobalParam.ValueType.DIGITAL;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Draw
        /// </summary>
        public override void Draw(Graphics g,DrawArea drawArea)
        {
            DrawBackground(this.InCount,this.OutCount,g);

            InNodeObject inNode;
            for(int i=0;i<InNodeList.Count;i++)
            {
                inNode = (InNodeObject)InNodeList[i];
                // Rectangle is a value type, so the node keeps a copy. It is replaced here so the
                // node follows the block's current position.
                inNode.FBRect = this.FBRect;
                inNode.Draw(g,drawArea);
            }

            OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
            outNode.FBRect = FBRect;
            outNode.Draw(g,drawArea);
        }//end of Draw()  
        #endregion
    }
}
