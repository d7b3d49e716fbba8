/*
 * Helpers that draw rounded rectangles with System.Drawing. The int overloads convert their
 * arguments to float and call the float overloads, which build a path with GetRoundedRect, fill or
 * stroke it once, and dispose it. GetRoundedRect returns a plain rectangle when the radius is zero
 * or less. It returns a capsule from GetCapsule when the radius reaches half the shorter side, and
 * otherwise four corner arcs joined into one closed figure.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
namespace SELBERO.PF.BaseUi.Classes {

	public class clsExtendedGraphics {

		public clsExtendedGraphics() {
		}

        public static void FillRoundRectangle(Graphics graphics, Brush brush, int x, int y, int width, int height, int radius) {
            float x_ = Convert.ToSingle(x);
            float y_ = Convert.ToSingle(y);
            float width_ = Convert.ToSingle(width);
            float height_ = Convert.ToSingle(height);
            float radius_ = Convert.ToSingle(radius);
            FillRoundRectangle(graphics, brush, x_, y_, width_, height_, radius_);
        }

        public static void FillRoundRectangle(Graphics graphics, Brush brush, float x, float y, float width, float height, float radius) {
            using (var path = GetRoundedRect(new RectangleF(x, y, width, height), radius))
                graphics.FillPath(brush, path);
        }

        public static void DrawRoundRectangle(Graphics graphics, Pen pen, int x, int y, int width, int height, int radius) {
            float x_ = Convert.ToSingle(x);
            float y_ = Convert.ToSingle(y);
            float width_ = Convert.ToSingle(width);
            float height_ = Convert.ToSingle(height);
            float radius_ = Convert.ToSingle(radius);
            DrawRoundRectangle(graphics, pen, x_, y_, width_, height_, radius_);
        }

        public static void DrawRoundRectangle(Graphics graphics, Pen pen, float x, float y, float width, float height, float radius) {
            using (var path = GetRoundedRect(new RectangleF(x, y, width, height), radius))
                graphics.DrawPath(pen, path);
        }

        /// <summary>
        /// The caller owns the returned path and must dispose it.
        /// </summary>
        public static GraphicsPath GetRoundedRect(RectangleF baseRect, float radius) {
            // if corner radius is less than or equal to zero, 
            // return the original rectangle 
            if (radius <= 0.0F) {
                GraphicsPath mPath = new GraphicsPath();
                mPath.AddRectangle(baseRect);
                mPath.CloseFigure();
                return mPath;
            }

            // if the corner radius is greater than or equal to 
            // half the width, or height (whichever is shorter) 
            // then return a capsule instead of a lozenge 
            if (radius >= (Math.Min(baseRect.Width, baseRect.Height)) / 2.0) {
                // Example: a 100 by 40 rectangle with radius 20 reaches 40 / 2, so it is drawn as
                // a horizontal capsule.
                return GetCapsule(baseRect);
            }

            // create the arc for the rectangle sides and declare 
            // a graphics path object for the drawing 
            float diameter = radius * 2.0F;
            // Each corner arc lies in a square whose side is twice the radius; for example, radius
            // 8 uses 16 by 16 squares, and the first square sits at the top left corner.
            SizeF sizeF = new SizeF(diameter, diameter);
            RectangleF arc = new RectangleF(baseRect.Location, sizeF);
            GraphicsPath path = new GraphicsPath();

            // top left arc 
            path.AddArc(arc, 180, 90);

            // top right arc 
            arc.X = baseRect.Right - diameter;
            // Only X moves here, so the square stays at the top. Angles run clockwise from the
            // positive x axis, so 270 to 360 is the top right quarter.
            path.AddArc(arc, 270, 90);

            // bottom right arc 
            arc.Y = baseRect.Bottom - diameter;
            // Moving Y keeps the right-hand X from the previous step, which places the square at
            // the bottom right.
            path.AddArc(arc, 0, 90);

            // bottom left arc
            arc.X = baseRect.Left;
            path.AddArc(arc, 90, 90);

            // The path joins consecutive arcs with straight lines, which form the top, right and
            // bottom sides; CloseFigure adds the left side.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// The shorter side becomes the diameter of two half circles at the ends, and equal sides
        /// give a circle. Example: 100 by 40 gives a 40-wide half circle from 90 to 270 degrees on
        /// the left and another from 270 to 450 degrees on the right.
        /// </summary>
        private static GraphicsPath GetCapsule(RectangleF baseRect) {
            float diameter;
            RectangleF arc;
            GraphicsPath path = new GraphicsPath();
            try {
                if (baseRect.Width > baseRect.Height) {
                    // return horizontal capsule 
                    diameter = baseRect.Height;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 90, 180);
                    arc.X = baseRect.Right - diameter;
                    path.AddArc(arc, 270, 180);
                } else if (baseRect.Width < baseRect.Height) {
                    // return vertical capsule 
                    diameter = baseRect.Width;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 180, 180);
                    arc.Y = baseRect.Bottom - diameter;
                    path.AddArc(arc, 0, 180);
                } else {
                    // return circle 
                    path.AddEllipse(baseRect);
                }
            } catch (Exception) {
                // Any exception while the arcs are added falls back to an ellipse over the whole
                // rectangle.
                path.AddEllipse(baseRect);
            } finally {
                // CloseFigure runs whether or not the fallback was taken.
                path.CloseFigure();
            }
            return path;
        }
    }
}
