/*
 * Turns an angle in degrees and a radius into a point around the origin, and shifts points by an
 * offset.
 */
using System;
using System.Windows;

namespace RocketLauncher.UI.Util
{
    public static class CartesianUtils
    {
        public static Point ComputeCartesianCoordinate(double angle, double radius)
        {
            // convert to radians
            double angleRad = (Math.PI / 180.0) * (angle - 90);

            double x = radius * Math.Cos(angleRad);
            double y = radius * Math.Sin(angleRad);

            return new Point(x, y);
        }

        public static Point Offset(this Point point, double X, double Y)
        {
            return new Point(point.X + X, point.Y + Y);
        }
    }
}
