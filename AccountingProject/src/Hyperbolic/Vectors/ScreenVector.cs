/*
 * A value type for screen points and sizes, with component-wise addition and subtraction, scaling
 * by a number and Euclidean length; for example, (3, 4) has length 5. As a struct, it is copied on
 * assignment.
 */
using System;

namespace AccountingProject.Hyperbolic.Vectors
{
    /// <summary>A point or size on the screen, in device-independent pixels.</summary>
    public struct ScreenVector
    {
        public ScreenVector(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public double Length { get { return Math.Sqrt(X * X + Y * Y); } }

        public static ScreenVector operator +(ScreenVector a, ScreenVector b) { return new ScreenVector(a.X + b.X, a.Y + b.Y); }
        public static ScreenVector operator -(ScreenVector a, ScreenVector b) { return new ScreenVector(a.X - b.X, a.Y - b.Y); }
        public static ScreenVector operator *(ScreenVector a, double f) { return new ScreenVector(a.X * f, a.Y * f); }
    }
}
