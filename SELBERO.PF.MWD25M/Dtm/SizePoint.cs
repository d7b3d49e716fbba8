/*
 * Provides a square grab handle placed on a point, used for resizing in one compass direction. Its
 * rectangle is centred on the point using a width that all handles share. The handle draws itself
 * as a blue outline with a yellow-green fill. It also supplies the matching resize cursor and the
 * part of a mouse drag offset that applies to its direction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELBERO.PF.MWD25M.Dtm
{
    public class SizePoint
    {
        public readonly enumSizeDirection SizeDirection;
        private Point m_Point = Point.Empty;
        private Rectangle m_SizeRect = Rectangle.Empty;
        /// <summary>
        /// This width is shared by every handle, and the half width stored with it is what centres
        /// each rectangle on its point.
        /// </summary>
        private static int m_SquareWidth;
        private static int m_HalfSquareWidth;

        static SizePoint()
        {
            // A width of 6 gives a half width of 3, so a point at (10, 20) gets the rectangle (7,
            // 17, 6, 6).
            SquareWidth = 6;
        }

        public SizePoint(Point pt, enumSizeDirection sizedirection)
        {
            this.Point = pt;
            this.SizeDirection = sizedirection;
        }

        public void Draw(Graphics gr)
        {
            Rectangle drawrect = new Rectangle(m_SizeRect.Location, m_SizeRect.Size);
            gr.DrawRectangle(Pens.Blue, drawrect);

            // The fill is moved in by one pixel and shrunk so it stays inside the outline, which
            // GDI+ draws one pixel wider and taller than the rectangle.
            drawrect.X = drawrect.X + 1;
            drawrect.Y = drawrect.Y + 1;
            drawrect.Width = drawrect.Width - 1;
            drawrect.Height = drawrect.Height - 1;
            gr.FillRectangle(Brushes.YellowGreen, drawrect);
        }

        /// <summary>
        /// Calculates the real sizing offset, direction dependend.
        /// </summary>
        /// <param name="offset">specified (mouse drag) offset</param>
        /// <returns>the offset applicable to the control, zero in direction which should not be altered</returns>
        public Point CalculateMoveOffset(Point offset)
        {
            // North keeps only the vertical offset; East and West keep the horizontal offset
            // negated; NorthEast and NorthWest keep both with X negated. For example, a drag of
            // (4, -3) on NorthWest gives (-4, -3). Other directions return (0, 0).
            Point res = Point.Empty;
            switch (this.SizeDirection)
            {
                case enumSizeDirection.North:
                    res = new Point(0, offset.Y);
                    break;
                case enumSizeDirection.East:
                case enumSizeDirection.West:
                    res = new Point(-offset.X, 0);
                    break;

                case enumSizeDirection.NorthEast:
                case enumSizeDirection.NorthWest:
                    res = new Point(-offset.X, offset.Y);
                    break;

            }
            return res;
        }


        public bool Contains(Point pt)
        {
            return m_SizeRect.Contains(pt);
        }

        public Cursor SizeCursor
        {
            get
            {
                // SizeNS is the default, used for North, South and any direction not listed below.
                Cursor cur = Cursors.SizeNS;
                switch (this.SizeDirection)
                {
                    case enumSizeDirection.NorthEast:
                    case enumSizeDirection.SouthWest:
                        cur = Cursors.SizeNESW;
                        break;
                    case enumSizeDirection.East:
                    case enumSizeDirection.West:
                        cur = Cursors.SizeWE;
                        break;
                    case enumSizeDirection.SouthEast:
                    case enumSizeDirection.NorthWest:
                        cur = Cursors.SizeNWSE;
                        break;
                }
                return cur;
            }
        }

        public static int SquareWidth
        {
            set
            {
                // Changing the width does not rebuild the rectangles of existing handles; only
                // points set afterwards use it. An odd width rounds the half down, so 7 gives 3.
                if (m_SquareWidth != value)
                {
                    m_SquareWidth = value;
                    m_HalfSquareWidth = value / 2;
                }
            }
            get
            {
                return m_SquareWidth;
            }
        }

        public Point Point
        {
            get
            {
                return m_Point;
            }
            set
            {
                // The rectangle is built when the point changes or has none yet, centered on it
                // with the current square width.
                if (m_Point != value || m_SizeRect.IsEmpty)
                {
                    m_Point = value;
                    m_SizeRect = new Rectangle(m_Point.X - m_HalfSquareWidth,
                                                m_Point.Y - m_HalfSquareWidth,
                                                m_SquareWidth, m_SquareWidth);
                }
            }
        }
    }
}
