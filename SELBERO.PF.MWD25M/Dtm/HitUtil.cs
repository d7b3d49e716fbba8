using System;
using System.Drawing;

namespace SELBERO.PF.MWD25M.Dtm
{
    /// <summary>
    /// Static test functions for coordinates
    /// </summary>
    public class HitUtil
    {
        /// <summary>
        /// Calculates a point that "lies" midway between to other points.
        /// </summary>
        /// <param name="lp1">point 1</param>
        /// <param name="lp2">point 2</param>
        /// <returns>midpoint</returns>
        /// 
        public static Point LineMidpoint(Point lp1, Point lp2)
        {
            // Integer division truncates toward zero, so (1,1) and (2,2) give (1,1).
            return new Point((lp1.X + lp2.X) / 2, (lp1.Y + lp2.Y) / 2);
        }

        /// <summary>
        /// Tests wether a circle "hits a point" or not.
        /// </summary>
        /// <param name="center">the center of the circle</param>
        /// <param name="radius">radius</param>
        /// <param name="hitpoint">the specified point to test</param>
        /// <returns></returns>
        public static bool CircleHitPoint(Point center, float radius, Point hitpoint)
        {
            // Tests a square of side 2*radius, not a true circle, so corners of the square also
            // count as hits.
            double hitboxX1 = center.X - radius;
            double hitboxX2 = center.X + radius;
            if (hitpoint.X < hitboxX1 || hitpoint.X > hitboxX2)
            {
                return false;
            }

            double hitboxY1 = center.Y - radius;
            double hitboxY2 = center.Y + radius;
            if (hitpoint.Y < hitboxY1 || hitpoint.Y > hitboxY2)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Test wether a specified point "hits" a line on a graphic
        /// </summary>
        /// <param name="linepoint1">line end 1</param>
        /// <param name="linepoint2">line end 2</param>
        /// <param name="testpoint">specified point to test</param>
        /// <param name="halflinewidth">half the line width (to enlarge test range to a "square" around the line</param>
        /// <returns></returns>
        public static bool PointInLine(Point linepoint1, Point linepoint2, Point testpoint, float halflinewidth)
        {
            // Quick rejection by the line's bounding box, widened by halflinewidth on each side.
            double hitboxX1 = Math.Min(linepoint1.X, linepoint2.X) - halflinewidth;
            double hitboxX2 = Math.Max(linepoint1.X, linepoint2.X) + halflinewidth;
            if (testpoint.X < hitboxX1 || testpoint.X > hitboxX2)
            {
                return false;
            }

            double hitboxY1 = Math.Min(linepoint1.Y, linepoint2.Y) - halflinewidth;
            double hitboxY2 = Math.Max(linepoint1.Y, linepoint2.Y) + halflinewidth;
            if (testpoint.Y < hitboxY1 || testpoint.Y > hitboxY2)
            {
                return false;
            }

            ///Could be ok, now test the circles around line ends
            if (CircleHitPoint(linepoint1, halflinewidth, testpoint))
            {
                return true;
            }

            if (CircleHitPoint(linepoint2, halflinewidth, testpoint))
            {
                return true;
            }

            ///No circle at line end matches, so there is a chance the line itself is
            ///close enough to the test point?

            ///If linie is horizontal so that slope = 0 calculation fails
            if (linepoint1.Y == linepoint2.Y)
            {
                double x1 = Math.Min(linepoint1.X, linepoint2.X) - halflinewidth;
                double x2 = Math.Max(linepoint1.X, linepoint2.X) + halflinewidth;
                if (testpoint.X >= x1 && testpoint.X <= x2)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                ///If linie is vertical so that slope = 0 calculation fails
                if (linepoint1.X == linepoint2.X)
                {
                    double y1 = Math.Min(linepoint1.Y, linepoint2.Y) - halflinewidth;
                    double y2 = Math.Max(linepoint1.Y, linepoint2.Y) + halflinewidth;
                    if (testpoint.Y >= y1 && testpoint.Y <= y2)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    ///From here on its slope of the line is certainly != 0 and calculation of
                    ///a triangle is approved using geometric theorems

                    double distOpposite;
                    // Squared distances: dist1TestP = |P2-T|^2, dist12P = |P1-P2|^2, dist1TP =
                    // |P1-T|^2.
                    double dx = Math.Abs(linepoint2.X - testpoint.X);
                    double dy = Math.Abs(linepoint2.Y - testpoint.Y);
                    double dist1TestP = Math.Pow(dx, 2) + Math.Pow(dy, 2);
                    double dist1Test = Math.Sqrt(dist1TestP);

                    dx = Math.Abs(linepoint1.X - linepoint2.X);
                    dy = Math.Abs(linepoint1.Y - linepoint2.Y);
                    double dist12P = Math.Pow(dx, 2) + Math.Pow(dy, 2);
                    double dist12 = Math.Sqrt(dist12P);

                    dx = Math.Abs(linepoint1.X - testpoint.X);
                    dy = Math.Abs(linepoint1.Y - testpoint.Y);
                    double dist1TP = Math.Pow(dx, 2) + Math.Pow(dy, 2);
                    double dist1T = Math.Sqrt(dist1TP);

                    // Law of cosines for the angle at P1 between P1->P2 and P1->T; the
                    // perpendicular distance of T from the line is sin(alpha)*|P1-T|. Example:
                    // P1(0,0), P2(4,4), T(4,0) gives alpha 45 degrees and a distance of about
                    // 2.83.
                    double baseAtop = (-1) * ((dist1TestP - dist12P - dist1TP) / (2 * dist12 * dist1T));
                    double alpha = Math.Acos(baseAtop);

                    distOpposite = Math.Sin(alpha) * dist1T;

                    if (distOpposite <= halflinewidth)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
    }
}
