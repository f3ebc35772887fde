/*
 * Checks that a custom layout string listing seventeen tiles is cut to sixteen, and that the
 * sixteenth tile spans the last quarter of the width, from 0.75 to 1.0.
 */
using System.Linq;
using Ion.Framework.Helpers;
using Xunit;

namespace Ion.Framework.Tests
{
    public class ViewLayoutConfigurationTests
    {
        [Fact]
        public void CustomLayoutWithMoreThanSixteenTilesKeepsTheFirstSixteen()
        {
            string layout = "alritra,4:" + string.Join(",", Enumerable.Repeat("1", 17));

            ViewLayoutConfiguration config = ViewLayoutConfiguration.FromCustomLayout(layout);

            Assert.Equal(16, config.NbTiles);
            Assert.Equal(0.75, config.Tiles[15].Left);
            Assert.Equal(1.0, config.Tiles[15].Right);
        }
    }
}
