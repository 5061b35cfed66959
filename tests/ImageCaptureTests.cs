using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class ImageCaptureTests : Workspace
    {
        [Fact]
        public void CapturesTheScreenAsJpegAndFailsForAMissingFolder()
        {
            // The name is given without extension and ".jpg" is added.
            Assert.True(ImageCapture.ImageCapture.GetImageCapture(Dir + "shot"));
            using (var image = Image.FromFile(Dir + "shot.jpg"))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                // The image matches the screen that holds point 0,0.
                Assert.Equal(Screen.GetBounds(Point.Empty).Size, image.Size);
            }
            Assert.False(ImageCapture.ImageCapture.GetImageCapture(Dir + "missing/shot"));
        }
    }
}
