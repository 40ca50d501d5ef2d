/*
 * Builds an RS function block with inputs SET and RESET and one output OUT_D, named through
 * drawArea.CreateObjName(); Draw paints the background, then refreshes and draws each node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenleVan
{
    [Serializable]
    public class RS_FB:FBObject
    {
        public RS_FB(Point point, DrawArea drawArea) 
        {
            this.ObjName = drawArea.CreateObjName();
            this.InCount = 2;
            this.OutCount = 1;
            int width = GlobalParam.FBWidth;
            // rows is max(2, 1) = 2, so height is 40 + 3 * nodeHeight; a nodeHeight of 10 gives 70
            // pixels.
            int height = 40 + GlobalParam.nodeHeight * Math.Max(this.InCount, this.OutCount) + GlobalParam.nodeHeight * (Math.Max(this.InCount, this.OutCount) - 1);

            this.FBRect = new Rectangle(point.X, point.Y, width, height);
            this.FBType = GlobalParam.FBType.RS;

            String inName, outName;
            InNodeObject in_Node;

            //输入节点
            inName = "SET";//名称
            in_Node = new InNodeObject(this.FBRect, 1, inName);//预设名
            this.InNodeList.Add(in_Node);

            // RESET is node 2, so it is drawn one row below SET; the node number, not the list
            // position, sets the row.
            inName = "RESET";
            in_Node = new InNodeObject(this.FBRect, 2, inName);
            this.InNodeList.Add(in_Node);

            //输出节点
            outName = "OUT_D";
            OutNodeObject out_Node = new OutNodeObject(this.FBRect, 1, outName);
            this.OutNodeList.Add(out_Node);
        }

        public override void Draw(Graphics g,DrawArea drawArea)
        {
            this.DrawBackground(this.InCount,this.OutCount,g);
            for (int i = 0; i < this.InNodeList.Count; i++)
            {
                InNodeObject in_node = (InNodeObject)this.InNodeList[i];
                // The node takes the block's current FBRect before drawing, since its position is
                // computed from it and the block may have moved since creation.
                in_node.FBRect = this.FBRect;
                in_node.Draw(g,drawArea);//画出输入节点
            }

            OutNodeObject out_node = (OutNodeObject)this.OutNodeList[0];
            out_node.FBRect = this.FBRect;
            out_node.Draw(g,drawArea);//画出输出节点     
        }
    }
}
