/*
 * Holds the diagram's drawable objects in draw order, and applies selection, hit testing, deletion
 * and copying to them. Before each paint, the last selected object is moved to the end so it is
 * drawn on top. Deleting works in stages: the connections of selected blocks are gathered into
 * tempList, then removed with their pins reset, then the blocks are removed. Removing a block also
 * closes the gap in execution orders and in the shared counter GlobalParam.order. tempList is
 * filled by GetConnection and emptied by DeleteConnection, so these are used as a pair.
 */
using System;
using System.Drawing;
using System.Collections;

namespace RenleVan
{
    /// <summary>
    /// Operation Class with list
    /// </summary>
    /// <remarks>
    /// Provide interface of operation to list with FunctionBlock 
    /// and Connection Line.
    /// </remarks>
    /// 
    [Serializable]
    public class ObjList
    {
        private ArrayList objList;
        /// <summary>
        /// This queue holds connections waiting to be deleted between GetConnection and
        /// DeleteConnection.
        /// </summary>
        private ArrayList tempList;

        public ObjList()
        {
            objList = new ArrayList();
            tempList = new ArrayList();
        }
        /// <summary>
        /// Add fb object to list
        /// </summary>
        /// <param name="o">FB Object</param>
        public void AddObject(DrawObject o)
        {
            objList.Add(o);
        }

        public int Count()
        {
            return objList.Count;
        }

        /// <summary>
        /// Calling the FB object to draw itself
        /// </summary>
        /// <param name="g">Graphics interface</param>
        public void Draw(Graphics g, DrawArea drawArea)
        {
            // Because the object moved here is drawn last, the topmost selected object appears
            // above its neighbours.
            MoveSelectionToFront();
            int count = objList.Count;

            for (int index = 0; index <= count - 1; index++)
            {
                DrawObject o = (DrawObject)objList[index];
                o.Draw(g, drawArea);

                if (o.Selected)
                    o.DrawTracker(g, drawArea);
            }
        }

        public DrawObject this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing.
                if (index < 0 || index >= objList.Count)
                    return null;
                else
                    return (DrawObject)objList[index];
            }
        }


        public int SelectionCount
        {
            get
            {
                int result = 0;
                foreach (DrawObject o in objList)
                    if (o.Selected) result++;
                return result;
            }
        }

        public DrawObject GetSelectedObject(int index)
        {
            // The index counts selected objects only, in list order: index 0 is the first selected
            // object from the start of the list.
            int i = -1;
            foreach (DrawObject o in objList)
                if (o.Selected)
                {
                    i++;
                    if (i == index)
                        return o;
                }
            return null;
        }



        public DrawObject GetSelectedObject(Point point)
        {
            // The search runs from the start of the list, so when objects overlap it finds the one
            // drawn underneath.
            foreach (DrawObject o in objList)
                if (o.PointInObject(point))
                {
                    return o;
                }
            return null;
        }

        public void SelectInRectangle(Rectangle rectangle)
        {
            // This replaces the previous selection rather than adding to it.
            UnselectAll();
            foreach (DrawObject o in objList)
                if (o.IntersectsWith(rectangle))
                    o.Selected = true;
        }

        /// <summary>
        /// Unselect all FB objects
        /// </summary>
        public void UnselectAll()
        {
            foreach (DrawObject o in objList)
                o.Selected = false;
        }

        public void SelectAll()
        {
            foreach (DrawObject o in objList)
                o.Selected = true;
        }

        public void MoveSelectionToFront()
        {
            // Only the last selected object in the list is moved, and the other selected objects
            // keep their places.
            if (GetSelectedObjectIndex() >= 0)
            {
                DrawObject toMove = (DrawObject)objList[GetSelectedObjectIndex()];

                objList.RemoveAt(GetSelectedObjectIndex());

                objList.Add(toMove);
            }
        }

        public int GetSelectedObjectIndex()
        {
            int k = objList.Count;
            for (int i = k - 1; i >= 0; i--)
            {
                DrawObject o = (DrawObject)objList[i];
                if (o.Selected)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Collect the connections attached to a function block for deletion
        /// </summary>
        /// <param name="o"></param>
        public void GetConnection(FBObject o)
        {
            // For each attached connection, every matching list entry is queued. The attached list
            // is then emptied by removing its first entry p times.
            int p = o.AttachConnections.Count;
            for (int j = 0; j < p; j++)
            {
                int k = objList.Count;
                Connection c = (Connection)o.AttachConnections[j];
                for (int i = 0; i < k; i++)
                {
                    if (((DrawObject)objList[i]).ObjectType == GlobalParam.ObjectType.Connection)
                    {
                        Connection Con = (Connection)objList[i];
                        if (Con == c)
                        {
                            tempList.Add(Con);
                        }
                    }
                }
            }

            for (int j = 0; j < p; j++)
            {
                o.AttachConnections.RemoveAt(0);
            }
        }


        public void DeleteConnection()
        {
            // Both loops run backwards, so RemoveAt does not shift entries that have not been
            // checked yet.
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                for (int j = objList.Count - 1; j >= 0; j--)
                {
                    if (((DrawObject)objList[j]).ObjectType == GlobalParam.ObjectType.Connection)
                    {
                        Connection Con = (Connection)objList[j];
                        Connection temp = (Connection)tempList[i];
                        if (Con == temp)
                        {
                            ResetNode(Con);
                            objList.RemoveAt(j);
                        }
                    }
                }
            }
            tempList.Clear();
        }

        public void ResetNode(Connection connect)
        {
            FBObject from_fb = connect.AttachFromFB;
            FBObject to_fb = connect.AttachToFB;

            // The stored node numbers are used directly as zero-based list indexes. The output's
            // count never drops below 0.
            OutNodeObject fromnode = (OutNodeObject)from_fb.OutNodeList[connect.AttachFromNode];
            if (fromnode.ConnectionCount > 0)
                fromnode.ConnectionCount -= 1;

            InNodeObject tonode = (InNodeObject)to_fb.InNodeList[connect.AttachToNode];
            tonode.Linked = false;
        }

        /// <summary>
        /// Whether the function block is in the list
        /// </summary>
        public bool FBIsInList(FBObject fb)
        {
            bool flag = false;
            int amount = objList.Count;
            for (int i = 0; i < amount; i++)

                switch (((DrawObject)objList[i]).ObjectType)
                {
                    case GlobalParam.ObjectType.FunctionBlock:
                        FBObject f = (FBObject)objList[i];
                        // Blocks are matched by ID, not by reference.
                        if (f.ID == fb.ID)
                            flag = true;
                        break;
                }
            return flag;
        }

        /// <summary>
        /// Decrease the execute order of every fb whose execute order is greater than c
        /// </summary>
        /// <param name="c"></param>
        public void Exeorder(int c)
        {
            int amount = objList.Count;
            for (int i = amount - 1; i >= 0; i--)
                switch (((DrawObject)objList[i]).ObjectType)
                {
                    case GlobalParam.ObjectType.FunctionBlock:
                        FBObject fb = (FBObject)objList[i];
                        if (fb.ExecuteOrder > c)
                            fb.ExecuteOrder -= 1;
                        break;
                }
        }

        /// <summary>
        /// delete FB 
        /// </summary>
        /// <returns></returns>
        public bool DeleteFB()
        {
            bool result = false;
            int amount = objList.Count;
            for (int i = amount - 1; i >= 0; i--)
            {
                if (((DrawObject)objList[i]).Selected)
                {
                    // Every selected object is cast to FBObject. DeleteSelection has already
                    // removed the other selected objects before it calls this.
                    FBObject f = (FBObject)objList[i];
                    Exeorder(f.ExecuteOrder);
                    // The global counter drops by one for each deleted block, so the next new
                    // block gets the next free order.
                    GlobalParam.order--;
                    objList.RemoveAt(i);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Steps in order: queue connections of selected blocks and remove other selected objects,
        /// then remove queued connections, then remove the blocks. The result is true when anything
        /// selected was removed.
        /// </summary>
        public bool DeleteSelection()
        {
            bool result = false;
            int amount = objList.Count;
            for (int i = amount - 1; i >= 0; i--)
            {
                if (((DrawObject)objList[i]).Selected)
                {
                    if (((DrawObject)objList[i]).ObjectType == GlobalParam.ObjectType.FunctionBlock)
                    {
                        // Block removal is delayed, so its attached connections can be collected
                        // first.
                        GetConnection((FBObject)objList[i]);
                    }
                    else
                    {
                        if (((DrawObject)objList[i]).ObjectType == GlobalParam.ObjectType.Connection)
                        {
                            Connection connect = (Connection)objList[i];
                            ResetNode(connect);

                        }
                        // Connections and shapes are removed immediately, and blocks stay until
                        // DeleteFB runs.
                        objList.RemoveAt(i);
                    }
                    result = true;
                }
            }
            DeleteConnection();
            // DeleteFB is written first, so it runs even when result is already true.
            result = DeleteFB() || result;
            return result;
        }

        //test Copy
        public void Clone(DrawArea drawArea)
        {
            // The count is fixed before the loop, so copies added as selected do not extend it.
            int amount = this.SelectionCount;
            Point point;//new point 
            string type;

            // Copies are appended selected and originals deselected, so the next original is
            // always the first selected object.
            for (int i = 0; i < amount; i++)
            {
                DrawObject o = this.GetSelectedObject(0);
                point = new Point(o.FBRect.X + 10, o.FBRect.Y + 10);
                o.Selected = false;
                type = o.GetType().Name;
                // Only AND_FB is copied. Any other selected type is just deselected.
                switch (type)
                {
                    case "AND_FB":
                        drawArea.ActivedFBType = GlobalParam.FBType.AND;
                        AND_FB a = new AND_FB(point, drawArea);
                        // Each copy gets the next execution order from the shared counter.
                        GlobalParam.order++;
                        a.ExecuteOrder = GlobalParam.order;
                        a.Selected = true;
                        objList.Add(a);
                        break;

                }
            }
            // The active tool goes back to the pointer after copying.
            drawArea.ActivedFBType = GlobalParam.FBType.POINTER;
        }
    }
}
