/*
 * Checks the float and double unit conversions against 2.54 cm per inch and 72 dots per inch. For
 * example, 144 dots are 2 inches, which is 5.08 cm.
 */
using Xunit;

namespace QuaraNo.Common.Pdf.Tests
{
    public class ConvertExtensionTests
    {
        [Fact]
        public void ConvertsBetweenCmInchAndDots()
        {
            Assert.Equal(1f, 2.54f.CmToInch(), 5);
            Assert.Equal(72f, 2.54f.CmToDots(), 4);
            Assert.Equal(72f, 1f.InchToDots(), 5);
            Assert.Equal(2.54f, 72f.DotsToCm(), 5);
            Assert.Equal(1f, 72f.DotsToInch(), 5);

            Assert.Equal(1d, 2.54d.CmToInch(), 6);
            Assert.Equal(72d, 2.54d.CmToDots(), 5);
            Assert.Equal(144d, 2d.InchToDots(), 6);
            Assert.Equal(5.08d, 144d.DotsToCm(), 6);
            Assert.Equal(2d, 144d.DotsToInch(), 6);
        }
    }
}
