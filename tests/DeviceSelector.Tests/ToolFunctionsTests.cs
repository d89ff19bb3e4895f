/*
 * Checks the number formatting and colour darkening of ToolFunctions with fixed values.
 */
using System.Drawing;
using SELBERO.DTM.General;
using Xunit;

namespace SELBERO.DeviceSelector.Tests
{
    /// <summary>
    /// The number and colour rules of the tool functions
    /// </summary>
    public class ToolFunctionsTests
    {
        [Fact]
        public void FloatToUltraString_PadsTheHundredthsAndKeepsOneSign()
        {
            // 1.0625 gives "1.06": two decimals, padded where needed, as in "-1.50".
            Assert.Equal("1.06", ToolFunctions.FloatToUltraString(1.0625f));
            Assert.Equal("-1.50", ToolFunctions.FloatToUltraString(-1.5f));
            // Values between -1 and 0 keep a single leading minus.
            Assert.Equal("-0.50", ToolFunctions.FloatToUltraString(-0.5f));
        }

        [Fact]
        public void FloatToUltraFailureAmpString_ShowsTheTenthsAndKeepsOneSign()
        {
            // Only one decimal is shown, so 2.0625 gives "2.0".
            Assert.Equal("2.0", ToolFunctions.FloatToUltraFailureAmpString(2.0625f));
            Assert.Equal("-2.5", ToolFunctions.FloatToUltraFailureAmpString(-2.5f));
            Assert.Equal("-0.5", ToolFunctions.FloatToUltraFailureAmpString(-0.5f));
        }

        [Fact]
        public void DarkenColor_DarkensEachChannelByItsShare()
        {
            // Each channel keeps 1 - 0.2 of itself, so red 255 × 0.8 = 204, and a channel at 0
            // stays 0.
            Color dark = ToolFunctions.DarkenColor(Color.Red, 0.2f);

            Assert.Equal(new[] { 204, 0, 0 }, new int[] { dark.R, dark.G, dark.B });
            Assert.Equal(Color.Black.ToArgb(), ToolFunctions.DarkenColor(Color.Black, 0.2f).ToArgb());
        }
    }
}
