// Stand-in for the FFMPEG_Wrapper library (video encoding): the codecs a movie can be saved with, each made
// by an encoder of the `ffmpeg` program (Debian package ffmpeg), see MovieWriter.
namespace FFMPEG_Wrapper
{
    public enum VideoCodec
    {
        /// <summary>Lossless (ffv1).</summary>
        MSR_Lossless,
        /// <summary>H.264 (libx264).</summary>
        H264,
        /// <summary>MPEG-4 part 2 (mpeg4).</summary>
        MPEG4,
        /// <summary>Motion JPEG (mjpeg).</summary>
        MJPEG,
        /// <summary>Windows Media Video 8 (wmv2).</summary>
        WMV
    }
}
