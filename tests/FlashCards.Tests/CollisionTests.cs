using Microsoft.Xna.Framework;
using Xunit;

namespace Flash_Cards.Tests
{
    /// <summary>
    /// The collision rules every mini game rests on.
    /// </summary>
    public class CollisionTests
    {
        [Fact]
        public void IntersectionDepthPushesOutAlongTheSideOfOverlap()
        {
            var tile = new Rectangle(64, 64, 64, 64);

            // A box overlapping the tile's left edge by 10 px and its top by 4 px.
            var box = new Rectangle(10, 4, 64, 64);
            Assert.Equal(new Vector2(-10, -4), box.GetIntersectionDepth(tile));

            // From the other side the depth changes sign.
            var right = new Rectangle(118, 100, 64, 64);
            Assert.Equal(new Vector2(10, 28), right.GetIntersectionDepth(tile));

            // Touching edges do not intersect.
            Assert.Equal(Vector2.Zero, new Rectangle(0, 64, 64, 64).GetIntersectionDepth(tile));
        }

        [Fact]
        public void BubbleCircleTouchesABoxWithinItsRadius()
        {
            var box = new Rectangle(100, 100, 50, 30);

            Assert.True(new Circle(new Vector2(90, 110), 21.333334f).Intersects(box));
            Assert.False(new Circle(new Vector2(70, 110), 21.333334f).Intersects(box));
            // A centre inside the box, as under a wide beam, touches it too.
            Assert.True(new Circle(new Vector2(125, 115), 21.333334f).Intersects(box));
            // Near a corner the distance is measured to the corner, not to each edge.
            Assert.False(new Circle(new Vector2(84, 84), 21.333334f).Intersects(box));
        }
    }
}
