/*
 * A function block with two input ports and one output port. The constructor sizes the block
 * rectangle from the larger port count and creates the ports at slots 1 and 2. Draw paints the
 * background, then each port.
 */
using System.Drawing;
using System;

namespace RenleVan
{
   [Serializable]
   public class TP_FB : FBObject
   {
      public TP_FB(Point point, DrawArea drawArea)
      {
         ObjName = drawArea.CreateObjName();

         InCount = 2;
         OutCount = 1;
         int width = GlobalParam.FBWidth;
         // The larger count is 2, so the height is 40 plus three node heights: two port rows and
         // one gap between them.
         int height = 40 + GlobalParam.nodeHeight * Math.Max(InCount, OutCount) + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount) - 1);

         FBRect = new Rectangle(point.X, point.Y, width, height);

         FBType = GlobalParam.FBType.TP;
         InNodeObject node = new InNodeObject(FBRect, 1, "IN_D");
         InNodeList.Add(node);
         InNodeObject node2 = new InNodeObject(FBRect, 2, "TIME");
         InNodeList.Add(node2);

         OutNodeObject outNode = new OutNodeObject(FBRect, 1, "OUT_D");
         OutNodeList.Add(outNode);
      }

      public override void Draw(Graphics g, DrawArea drawArea)
      {
         DrawBackground(InCount, OutCount, g);
         for (int i = 0; i < InNodeList.Count; i++)
         {
            InNodeObject node = (InNodeObject)InNodeList[i];
            // Each port keeps the rectangle it was built with, so the current block rectangle is
            // copied in before drawing. This lets the ports follow the block after it moves or
            // resizes.
            node.FBRect = FBRect;
            node.Draw(g, drawArea);
         }

         OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
         outNode.FBRect = FBRect;
         outNode.Draw(g, drawArea);
      }
   }
}
