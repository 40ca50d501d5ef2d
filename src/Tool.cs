/*
 * Abstract base for mouse tools: each handler receives the DrawArea and the mouse event, and the
 * empty defaults let a subclass override only the events it needs.
 */
using System.Windows.Forms;

namespace RenleVan
{
    public abstract class Tool
    {
        protected Tool() { }

        /// <summary>
        /// 鼠标按下时的处理
        /// </summary>
        public virtual void OnMouseDown(DrawArea drawArea, MouseEventArgs e) { }

        /// <summary>
        /// 鼠标移动时的处理
        /// </summary>
        public virtual void OnMouseMove(DrawArea drawArea, MouseEventArgs e) { }

        /// <summary>
        /// 鼠标松开时的处理
        /// </summary>
        public virtual void OnMouseUp(DrawArea drawArea, MouseEventArgs e) { }
    }
}
