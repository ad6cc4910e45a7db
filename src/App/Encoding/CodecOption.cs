/*
 * Holds one video codec, fixed after construction, and shows it as text through the codec's own
 * string form.
 */
using FFMPEG_Wrapper;

namespace App.Encoding
{
    internal class CodecOption
    {
        public CodecOption(VideoCodec videoCodec)
        {
            VideoCodec = videoCodec;
        }
        public VideoCodec VideoCodec { get; private set; }
        public override string ToString()
        {
            return VideoCodec.ToString();
        }
    }
}
