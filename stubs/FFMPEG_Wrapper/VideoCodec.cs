// Stand-in for the FFMPEG_Wrapper library (video encoding): the codecs a movie can be saved with, each made
// by an encoder of the `ffmpeg` program (Debian package ffmpeg), see MovieWriter.
namespace FFMPEG_Wrapper
{
    public enum VideoCodec
    {
        MSR_Lossless,
        H264,
        MPEG4,
        MJPEG,
        WMV
    }
}
