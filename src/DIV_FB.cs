/*
 * Defines the DIV function block, which has two DOUBLE inputs and one DOUBLE output. The
 * constructor names the block, sizes its rectangle from the node counts and builds the nodes
 * against that rectangle. Draw paints the background first and then each node. DrawArea_DragDrop
 * creates this block when the active type is DIV.
 */
using System;
using System.Drawing;

namespace RenleVan
{
    /// <summary>
    /// DIV_FB
    /// </summary>
    [Serializable]
    public class DIV_FB : FBObject
    {
        #region Constructor
        public DIV_FB(Point point, DrawArea drawArea)
        {
            // CreateObjName builds the name from the drawing area's active block type. During a
            // DIV drop it returns that type's lowest free number, for example DIV1 when no DIV
            // name is taken yet.
            ObjName = drawArea.CreateObjName();
            InCount = 2;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // Height grows with the larger node count. Here the larger count is 2, so height is 40
            // + 2×nodeHeight + 1×nodeHeight, that is 40 + 3×nodeHeight.
            int height = 40+GlobalParam.nodeHeight*(Math.Max(InCount,OutCount))+GlobalParam.nodeHeight*(Math.Max(InCount,OutCount)-1);
            FBRect = new Rectangle(point.X,point.Y,width,height);

            FBType = GlobalParam.FBType.DIV;

            string s;
            InNodeObject inNodeObject;
            // Inputs are numbered from 1, giving IN1 and IN2. Each node takes the rectangle just
            // computed.
            for (int i=1;i<=InCount;i++)
            {
                s = "IN" + i;
                inNodeObject = new InNodeObject(FBRect,i,s);
                InNodeList.Add(inNodeObject);
                inNodeObject.ValueType = GlobalParam.ValueType.DOUBLE;
            }

            OutNodeObject outNodeObject = new OutNodeObject(FBRect,1,"OUT");
            OutNodeList.Add(outNodeObject);
            outNodeObject.ValueType = GlobalParam.ValueType.DOUBLE;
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
                // Rectangle is a value type, so each node holds its own copy. Copying it again
                // before every draw keeps the nodes placed against the block's current rectangle.
                inNode.FBRect = this.FBRect;
                inNode.Draw(g,drawArea);
            }

            // Only the first output is drawn, and this block has exactly one.
            OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
            outNode.FBRect = FBRect;
            outNode.Draw(g,drawArea);
        }//end of Draw()  
        #endregion
    }
}
