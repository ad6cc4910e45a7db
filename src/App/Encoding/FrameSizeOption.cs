/*
 * Pairs a frame size with an optional description, both fixed after construction, and builds the
 * text shown for that pair.
 */
using System.Drawing;

namespace App.Encoding
{
    internal class FrameSizeOption
    {
        public FrameSizeOption(System.Drawing.Size videoSize, string description = "")
        {
            VideoSize = videoSize;
            Description = description;
        }

        private string Description { get; set; }

        public System.Drawing.Size VideoSize { get; private set; }

        public override string ToString()
        {
            // A 0 x 0 size shows only the description, while 1280 x 720 with "HD" gives "1280 x
            // 720 - HD".
            if(VideoSize == System.Drawing.Size.Empty)
            {
                return Description;
            }
            return VideoSize.Width + " x " + VideoSize.Height + " - " + Description;
        }
    }
}
