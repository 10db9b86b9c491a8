/*
 * A float 2D vector struct used throughout the battle model. It is copied by value, and its
 * operators always build new vectors. Normalize returns zero for a zero vector instead of dividing
 * by zero.
 */
using System;

namespace BattleGroupModel
{
    [Serializable]
    public struct Vector2
    {
        public float X;

        public float Y;

        public Vector2(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// A new zero vector is built on every access.
        /// </summary>
        public static Vector2 Zero
        {
            get { return new Vector2(0, 0); }
        }

        public float Magnitude()
        {
            // Euclidean length: (3, 4) gives 5.
            return (float)Math.Sqrt(this.X * this.X + this.Y * this.Y);
        }

        /// <summary>
        /// Returns the unit vector; the zero vector stays zero.
        /// </summary>
        public Vector2 Normalize()
        {
            float length = this.Magnitude();
            if (length == 0)
            {
                return Zero;
            }
            // Example: (3, 4) divided by 5 gives (0.6, 0.8).
            return new Vector2(this.X / length, this.Y / length);
        }

        /// <summary>
        /// The right-hand perpendicular: (0, 1) gives (1, 0).
        /// </summary>
        public Vector2 GetPerpendicular()
        {
            return new Vector2(this.Y, -this.X);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X + b.X, a.Y + b.Y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X - b.X, a.Y - b.Y);
        }

        /// <summary>
        /// Only vector times scalar is defined, so the float must be written on the right.
        /// </summary>
        public static Vector2 operator *(Vector2 a, float b)
        {
            return new Vector2(a.X * b, a.Y * b);
        }
    }
}
