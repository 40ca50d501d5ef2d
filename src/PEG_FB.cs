/*
 * Builds a PEG function block at the given point, named through drawArea.CreateObjName(), with one
 * input node IN_D and one output node OUT_D; Draw paints the block background and then every node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace RenleVan
{
    [Serializable]
    public class PEG_FB : FBObject
    {
        public PEG_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();
            this.InCount = 2;
            this.OutCount = 1;
            int width = GlobalParam.FBWidth;
            // Height is 40 + nodeHeight * rows + nodeHeight * (rows - 1), rows being the larger of
            // InCount and OutCount; InCount is 2 here, so a nodeHeight of 10 gives 40 + 20 + 10 =
            // 70 pixels.
            int height = 40 + GlobalParam.nodeHeight * Math.Max(this.InCount, this.OutCount) + GlobalParam.nodeHeight * (Math.Max(this.InCount, this.OutCount) - 1);

            this.FBRect = new Rectangle(point.X, point.Y, width, height);
            this.FBType = GlobalParam.FBType.PEG;

            String inName;
            InNodeObject in_Node;

            //输入节点
            inName = "IN_D";//名称
            in_Node = new InNodeObject(this.FBRect, 1, inName);//预设名
            this.InNodeList.Add(in_Node);

            //输出节点
            OutNodeObject out_Node = new OutNodeObject(this.FBRect, 1, "OUT_D");
            this.OutNodeList.Add(out_Node);
        }

        public override void Draw(Graphics g, DrawArea drawArea)
        {
            this.DrawBackground(this.InCount, this.OutCount, g);
            for (int i = 0; i < this.InNodeList.Count; i++)
            {
                InNodeObject in_node = (InNodeObject)this.InNodeList[i];
                // Each node is handed the block's current FBRect before drawing, because it
                // computes its position from it; otherwise it would paint where the block stood
                // when the node was created.
                in_node.FBRect = this.FBRect;
                in_node.Draw(g, drawArea);//画出输入节点
            }

            // Only the first output node is drawn; the constructor adds exactly one.
            OutNodeObject out_node = (OutNodeObject)this.OutNodeList[0];
            out_node.FBRect = this.FBRect;
            out_node.Draw(g, drawArea);//画出输出节点
        }
    } 
}
