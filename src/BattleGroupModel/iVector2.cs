/*
 * Integer 2D vector. As a class it is shared by reference, unlike Vector2, so the copy constructor
 * is needed for an independent copy. Explicit conversions to and from Vector2 round the float
 * components.
 */
using System;

namespace BattleGroupModel
{
    [Serializable]
    public class iVector2
    {
        public iVector2()
        {
        }

        public iVector2(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }

        public iVector2(iVector2 other)
        {
            this.X = other.X;
            this.Y = other.Y;
        }

        public int X { get; set; }

        public int Y { get; set; }

        public static iVector2 operator +(iVector2 a, iVector2 b)
        {
            return new iVector2(a.X + b.X, a.Y + b.Y);
        }

        public static iVector2 operator -(iVector2 a, iVector2 b)
        {
            return new iVector2(a.X - b.X, a.Y - b.Y);
        }

        public static iVector2 operator *(iVector2 a, float b)
        {
            // Math.Round uses round-half-to-even by default: 2.5 becomes 2 and 3.5 becomes 4.
            return new iVector2((int)Math.Round(a.X * b), (int)Math.Round(a.Y * b));
        }

        public static explicit operator Vector2(iVector2 v)
        {
            return new Vector2(v.X, v.Y);
        }

        public static explicit operator iVector2(Vector2 v)
        {
            // Same rounding as the scale operator, so (1.5, -0.5) converts to (2, 0).
            return new iVector2((int)Math.Round(v.X), (int)Math.Round(v.Y));
        }
    }
}
