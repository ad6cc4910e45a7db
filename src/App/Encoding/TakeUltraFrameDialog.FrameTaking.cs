using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;

namespace App.Encoding
{
    public partial class TakeUltraFrameDialog
    {
        // The longest side of a taken frame, in pixels.
        private const int MaxFrameSide = 4096;

        // Takes the frame once the "Taking Ultra Frame" text is on the screen: the current 3D view rendered at twice
        // the size of the picture box (at most MaxFrameSide pixels a side), then shown.
        private void TakeUltraFrame()
        {
            m_buttonSavePicture.Enabled = false;
            // BeginInvoke defers the render until messages already pending, such as painting the
            // label, are handled.
            BeginInvoke(new Action(() =>
            {
                try
                {
                    Size box = m_pictureBox.ClientSize;
                    // A 400x300 box gives scale 2 and an 800x600 frame. Above 2048 pixels a side
                    // the scale drops so that the longest side stays within MaxFrameSide. An empty
                    // box still gives 1 pixel.
                    double scale = Math.Min(2.0, (double)MaxFrameSide / Math.Max(1, Math.Max(box.Width, box.Height)));
                    var frame = Get.OperationManager.Execute("View3D::Bitmap GenerateBitmapFromActual3DView(int width, int height)",
                        Math.Max(1, (int)(box.Width * scale)), Math.Max(1, (int)(box.Height * scale))) as Bitmap;
                    if (frame != null)
                        ShowFrame(frame);
                    else
                        m_labelTakingUltraFrame.Text = FrameworkStrings.CAN_NOT_SAVE;
                    m_buttonSavePicture.Enabled = frame != null;
                }
                finally
                {
                    // The cursor is reset even when rendering throws.
                    Cursor = Cursors.Default;
                }
            }));
        }
    }
}
