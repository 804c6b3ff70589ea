using Microsoft.Xna.Framework;

namespace Flash_Cards
{
    //trying to implement circle collision bounds for items/people
    struct Circle
    {
        //circle center
        public Vector2 Center;
        //distance from center to outer edge
        public float Radius;

        //basic circle constructor
        public Circle(Vector2 position, float radius)
        {
            Center = position;
            Radius = radius;
        }

        public bool Intersects(Rectangle rectangle)
        {
            // Nearest point of the rectangle to the centre. Comparing squared distances avoids a
            // square root. With radius 6 and the centre 5 pixels outside an edge, 25 < 36, so it
            // hits.
            Vector2 v = new Vector2(MathHelper.Clamp(this.Center.X, rectangle.Left, rectangle.Right), MathHelper.Clamp(this.Center.Y, rectangle.Top, rectangle.Bottom));
            Vector2 direction = this.Center - v;

            float distanceSquared = direction.LengthSquared();

            return (distanceSquared < this.Radius * this.Radius);
        }
    }
}
