/*
 * Draws an ellipse inscribed in FBRect with the object's Color and PenWidth, inheriting handles,
 * hit testing, moving and normalizing from ShapeRectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;


namespace RenleVan
{
    [System.Serializable]
    public class ShapeEllipse : ShapeRectangle
    {
        /// <summary>
        ///     使超类获得对类型名的了解
        ///     初始化公共的参数和对象标识符
        /// </summary>
        public ShapeEllipse()
        {
            // The base ShapeRectangle constructor has already run at this point; this one sets the
            // 1-by-1 rectangle again and generates an identifier for the ellipse type before
            // Initialize.
            this.SetRectangle(0, 0, 1, 1);
            //设置类型名和获得标识符，例如 DesignLib.rectangle1
            this.GenerateID(GlobalParam.ObjectType.ShapeEllipse);
            Initialize();
        }
        public ShapeEllipse(int x, int y, int width, int height)
        {
            this.FBRect = new System.Drawing.Rectangle(x, y, width, height);
            this.GenerateID(GlobalParam.ObjectType.ShapeEllipse);
            Initialize();
        }
        public override void Draw(System.Drawing.Graphics g,DrawArea drawArea)
        {
            Pen drawPen = new Pen(this.Color, this.PenWidth);
            // The rectangle is normalized first, so an ellipse dragged to a negative width or
            // height still draws in the right place.
            g.DrawEllipse(drawPen, ShapeRectangle.GetNormalizedRectangle(FBRect));
            drawPen.Dispose();
        }
    }
}
