/*
 * Builds a SUB function block with two numeric inputs IN1 and IN2 and an output OUT, all typed
 * DOUBLE, named through drawArea.CreateObjName(); it is sized and painted like the other two-input
 * function blocks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace RenleVan
{
    [Serializable]
    public class SUB_FB : FBObject
    {
        public SUB_FB(Point point, DrawArea drawArea) 
        {
            this.ObjName = drawArea.CreateObjName();
            this.InCount = 2;
            this.OutCount = 1;
            int width = GlobalParam.FBWidth;
            int height = 40 + GlobalParam.nodeHeight * Math.Max(this.InCount, this.OutCount) + GlobalParam.nodeHeight * (Math.Max(this.InCount, this.OutCount) - 1);

            this.FBRect = new Rectangle(point.X, point.Y, width, height);
            this.FBType = GlobalParam.FBType.SUB;

            String inName, outName;
            InNodeObject in_Node;

            //输入节点
            for (int i = 1; i <= this.InCount; i++)
            {
                inName = "IN" + i.ToString();//名称
                in_Node = new InNodeObject(this.FBRect, i, inName);//预设名
                this.InNodeList.Add(in_Node);   
                // ValueType is set after Add on the same object, so the node stored in InNodeList
                // carries the DOUBLE type.
                in_Node.ValueType = GlobalParam.ValueType.DOUBLE;                   
            }
            //输出节点
            outName = "OUT";
            OutNodeObject out_Node = new OutNodeObject(this.FBRect, 1, outName);
            this.OutNodeList.Add(out_Node);
            out_Node.ValueType = GlobalParam.ValueType.DOUBLE;
        }

        public override void Draw(Graphics g,DrawArea drawArea)
        {
            this.DrawBackground(this.InCount,this.OutCount,g);
            for (int i = 0; i < this.InNodeList.Count; i++)
            {
                InNodeObject in_node = (InNodeObject)this.InNodeList[i];
                // Refreshing FBRect before drawing keeps each node attached to the block after it
                // has been moved.
                in_node.FBRect = this.FBRect;
                in_node.Draw(g,drawArea);//画出输入节点
            }

            OutNodeObject out_node = (OutNodeObject)this.OutNodeList[0];
            out_node.FBRect = this.FBRect;
            out_node.Draw(g,drawArea);//画出输出节点     
        }
    }
}
