using System;

namespace BattleGroupModel
{
    public static class TurnHelper
    {
        /// <summary>
        /// Within this distance a target counts as reached.
        /// </summary>
        const float ArriveDistance = 10f;

        /// <summary>
        /// The vector from position to target, or zero once within the arrive distance; null when
        /// there is no target.
        /// </summary>
        public static Vector2? DirectionToTarget(Vector2? target, Vector2 position)
        {
            if (target == null)
            {
                return null;
            }

            Vector2 direction = target.Value - position;
            if (direction.Magnitude() < ArriveDistance)
            {
                return Vector2.Zero;
            }
            return direction;
        }

        /// <summary>
        /// Turns forward toward the target by at most turnSpeed (degrees per second) times
        /// deltaTime, toward the side of right or the other. Returns the new unit forward, or null
        /// when the target is at the position.
        /// </summary>
        public static Vector2? GetTurn(float deltaTime, Vector2 target, float turnSpeed, Vector2 position, Vector2 forward, Vector2 right, ref TurnDir turnDir)
        {
            Vector2 toTarget = target - position;
            if (toTarget.Magnitude() < 0.0001f)
            {
                turnDir = TurnDir.None;
                return null;
            }

            Vector2 wanted = toTarget.Normalize();
            Vector2 current = forward.Normalize();
            float dot = Math.Max(-1f, Math.Min(1f, current.X * wanted.X + current.Y * wanted.Y));
            float angle = (float)(Math.Acos(dot) * 180.0 / Math.PI);
            float maxTurn = turnSpeed * deltaTime;

            if (angle <= maxTurn)
            {
                turnDir = TurnDir.None;
                return wanted;
            }

            bool toRight = IsToRight(toTarget, right);
            turnDir = toRight ? TurnDir.Right : TurnDir.Left;
            return Rotate(current, toRight ? -maxTurn : maxTurn);
        }

        /// <summary>
        /// True when the target lies inside the circle that a craft at full turn speed (degrees per
        /// second) flies toward the target's side: turning toward it only circles it, so it can't be
        /// reached.
        /// </summary>
        public static bool IsInsideTurn(Vector2 target, Vector2 position, Vector2 right, float speed, float turnSpeed)
        {
            if (turnSpeed <= 0)
            {
                return false;
            }

            float radius = (float)(speed * 180.0 / (turnSpeed * Math.PI));
            Vector2 toTarget = target - position;
            Vector2 side = right.Normalize() * (IsToRight(toTarget, right) ? radius : -radius);
            return (toTarget - side).Magnitude() < radius;
        }

        static bool IsToRight(Vector2 toTarget, Vector2 right)
        {
            return toTarget.X * right.X + toTarget.Y * right.Y > 0;
        }

        /// <summary>
        /// Rotates counter-clockwise by the given degrees.
        /// </summary>
        internal static Vector2 Rotate(Vector2 v, float degrees)
        {
            double radians = degrees * Math.PI / 180.0;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            return new Vector2(v.X * cos - v.Y * sin, v.X * sin + v.Y * cos);
        }
    }
}
