using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Nightmare
{
    /// <summary>
    /// A path of points in level coordinates; consecutive points differ only in x or only in y, per
    /// the constructor comment.
    /// </summary>
    class Ledge
    {
        private List<Point> points; //contains the different points of the ledge
        private int xChange; //the change that the x value
        private int yChange; //the change that the y value

        //a ledge consists of points, where only the x value or the y value can change between any
        //two points
        public Ledge()
        {
            points = new List<Point>();
        }

        public List<Point> getPoints()
        {
            return points;
        }

        public void setPoint(int xIn, int yIn)
        {
            points.Add(new Point(xIn, yIn));
        }

        public void setPoint(Point pointIn)
        {
            points.Add(pointIn);
        }


        public void changeXChange(int xChangeIn)
        {
            // Subtracts the given amount, so a positive input decreases the stored change.
            xChange -= xChangeIn;
        }

        public void changeYChange(int yChangeIn)
        {
            yChange -= yChangeIn;
        }

        public int getXChange()
        {
            return xChange;
        }
        public int getYChange()
        {
            return yChange;
        }

        /// <summary>
        /// Throws when the index is outside the list of points.
        /// </summary>
        public Vector2 getCoords(int index)
        {
            return new Vector2(points[index].X, points[index].Y);
        }
    }
}
