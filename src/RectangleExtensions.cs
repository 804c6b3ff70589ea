/*
 * Rectangle helpers for collision handling: GetIntersectionDepth measures how far two rectangles
 * overlap on each axis, and GetBottomCenter gives the midpoint of a rectangle's bottom edge.
 */
using System;
using Microsoft.Xna.Framework;

namespace Flash_Cards
{
    public static class RectangleExtensions
    {
        /// <summary>
        /// Returns the signed overlap, pointing the way A must move to separate from B. For
        /// example, A (0,0,10,10) and B (6,3,10,10) have centers (5,5) and (11,8), distances -6 and
        /// -3, and minimum distances 10, so the result is (-4,-7). Rectangles that only touch at an
        /// edge, or don't overlap, give (0,0).
        /// </summary>
        public static Vector2 GetIntersectionDepth(this Rectangle rectA, Rectangle rectB)
        {
            // Calculate half sizes.
            float halfWidthA = rectA.Width / 2.0f;
            float halfHeightA = rectA.Height / 2.0f;
            float halfWidthB = rectB.Width / 2.0f;
            float halfHeightB = rectB.Height / 2.0f;

            // Calculate centers.
            Vector2 centerA = new Vector2(rectA.Left + halfWidthA, rectA.Top + halfHeightA);
            Vector2 centerB = new Vector2(rectB.Left + halfWidthB, rectB.Top + halfHeightB);

            // Calculate current and minimum-non-intersecting distances between centers.
            float distanceX = centerA.X - centerB.X;
            float distanceY = centerA.Y - centerB.Y;
            float minDistanceX = halfWidthA + halfWidthB;
            float minDistanceY = halfHeightA + halfHeightB;

            // If we are not intersecting at all, return (0, 0).
            if (Math.Abs(distanceX) >= minDistanceX || Math.Abs(distanceY) >= minDistanceY)
                return Vector2.Zero;

            // Calculate and return intersection depths.
            float depthX = distanceX > 0 ? minDistanceX - distanceX : -minDistanceX - distanceX;
            float depthY = distanceY > 0 ? minDistanceY - distanceY : -minDistanceY - distanceY;
            return new Vector2(depthX, depthY);
        }

        public static Vector2 GetBottomCenter(this Rectangle rect)
        {
            // The width is halved as a float, so odd widths keep the half pixel. The Y value is
            // Bottom, which is Y + Height.
            return new Vector2(rect.X + rect.Width / 2.0f, rect.Bottom);
        }
    }
}
