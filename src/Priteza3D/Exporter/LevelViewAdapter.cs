/*
 * A view adapter that maps image generation onto offscreen mode. Starting stores the size, clamped
 * to at least 1x1, as the offscreen size, and finishing clears it; options are ignored.
 */
using System.Windows.Forms;

namespace Priteza3D.Exporter
{
    public class LevelViewAdapter : ViewAdapter, IImageProvider
    {
        public LevelViewAdapter(Control view, RealTime3DExporter exporter) : base(view, exporter)
        {
        }

        public void StartImageGeneration(int width, int height, object options)
        {
            BeginOffscreen(width, height);
        }

        public void FinishImageGeneration()
        {
            EndOffscreen();
        }
    }
}
