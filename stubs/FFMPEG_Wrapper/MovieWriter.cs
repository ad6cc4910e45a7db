// Stand-in for the FFMPEG_Wrapper library (video encoding): MovieWriter hands the frames of a movie as raw BGRA
// pictures to the `ffmpeg` program (Debian package ffmpeg), which encodes them into the file; the container
// follows the file's extension. Without a file name (preview) the frames are only counted.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using App.Movies;
using Priteza.Wrapper3D.ViewpointsAnimation;
using Priteza3D.Exporter;

namespace FFMPEG_Wrapper
{
    /// <summary>
    /// Prepare ends any earlier run, rejects a non-positive size or frame rate or a cancelled
    /// panel, and stores the settings; given a file name, it also starts ffmpeg reading raw BGRA
    /// frames from standard input and gathers its error output under a lock. WriteFrame scales any
    /// frame whose size or format differs, copies each row into the pipe without the stride
    /// padding, counts the frame even when no pipe is open, and pumps the UI messages. FinishMovie
    /// closes the pipe, waits, and throws with the gathered errors on a nonzero exit code.
    /// EndProcedure kills a cancelled encoder, or one that has not exited within 5 seconds, and
    /// then clears the state.
    /// </summary>
    public class MovieWriter : IViewpointsAnimatorTimeController
    {
        private ParentPanel panel;
        private Process process;
        private Stream input;
        private readonly StringBuilder errors = new StringBuilder();

        public string FFmpegPath { get; set; } = "ffmpeg";

        public string FileName { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int FrameRate { get; private set; }

        public int FramesWritten { get; private set; }

        public IImageProvider ImageProvider { get; private set; }

        public double FrameDuration
        {
            get { return FrameRate > 0 ? 1000.0 / FrameRate : 40; }
        }

        public bool IsCanceled
        {
            get { return panel != null && panel.imageGenerationIsCanceled; }
        }

        public bool Prepare(ParentPanel panel, string fileName, int width, int height, int frameRate, VideoCodec codec, int bitRate, IImageProvider imageProvider)
        {
            EndProcedure();
            if (width <= 0 || height <= 0 || frameRate <= 0 || (panel != null && panel.imageGenerationIsCanceled))
            {
                return false;
            }
            this.panel = panel;
            FileName = fileName;
            Width = width;
            Height = height;
            FrameRate = frameRate;
            FramesWritten = 0;
            ImageProvider = imageProvider;
            errors.Clear();
            if (string.IsNullOrEmpty(fileName))
            {
                return true;
            }
            string arguments = string.Format("-y -loglevel error -f rawvideo -pix_fmt bgra -s {0}x{1} -r {2} -i - {3}{4} \"{5}\"",
                width, height, frameRate, EncoderArguments(codec), bitRate > 0 ? " -b:v " + bitRate : "", fileName);
            ProcessStartInfo info = new ProcessStartInfo(FFmpegPath, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardInput = true,
                RedirectStandardError = true
            };
            try
            {
                process = Process.Start(info);
            }
            catch (Exception ex)
            {
                throw new IOException("The video encoder '" + FFmpegPath + "' could not be started: " + ex.Message, ex);
            }
            process.ErrorDataReceived += (sender, e) => { if (e.Data != null) lock (errors) errors.AppendLine(e.Data); };
            process.BeginErrorReadLine();
            input = process.StandardInput.BaseStream;
            return true;
        }

        public void WriteFrame(Bitmap frame)
        {
            if (input != null && frame != null)
            {
                Bitmap picture = frame.Width == Width && frame.Height == Height && frame.PixelFormat == PixelFormat.Format32bppArgb
                    ? frame : Scale(frame);
                BitmapData data = picture.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    byte[] row = new byte[Width * 4];
                    for (int y = 0; y < Height; y++)
                    {
                        Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), row, 0, row.Length);
                        input.Write(row, 0, row.Length);
                    }
                }
                catch (IOException ex)
                {
                    throw new IOException("The video encoder stopped: " + Errors() + ex.Message, ex);
                }
                finally
                {
                    picture.UnlockBits(data);
                    if (picture != frame)
                    {
                        picture.Dispose();
                    }
                }
            }
            FramesWritten++;
            Application.DoEvents();
        }

        public void FinishMovie()
        {
            if (process == null)
            {
                return;
            }
            input.Close();
            input = null;
            process.WaitForExit();
            int exitCode = process.ExitCode;
            process.Dispose();
            process = null;
            if (exitCode != 0)
            {
                throw new IOException("The video encoder failed (" + exitCode + "): " + Errors());
            }
        }

        public void EndProcedure()
        {
            if (process != null)
            {
                try
                {
                    input?.Close();
                    if (IsCanceled || !process.WaitForExit(5000))
                    {
                        process.Kill();
                    }
                }
                catch (Exception)
                {
                }
                process.Dispose();
                process = null;
            }
            input = null;
            panel = null;
            ImageProvider = null;
        }

        private static string EncoderArguments(VideoCodec codec)
        {
            const string evenSize = " -vf pad=ceil(iw/2)*2:ceil(ih/2)*2";
            switch (codec)
            {
                case VideoCodec.MSR_Lossless: return "-c:v ffv1";
                case VideoCodec.H264: return "-c:v libx264 -pix_fmt yuv420p" + evenSize;
                case VideoCodec.MJPEG: return "-c:v mjpeg -pix_fmt yuvj420p" + evenSize;
                case VideoCodec.WMV: return "-c:v wmv2 -pix_fmt yuv420p" + evenSize;
                default: return "-c:v mpeg4 -pix_fmt yuv420p" + evenSize;
            }
        }

        private Bitmap Scale(Bitmap frame)
        {
            Bitmap result = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(frame, 0, 0, Width, Height);
            }
            return result;
        }

        private string Errors()
        {
            lock (errors)
            {
                return errors.ToString();
            }
        }
    }
}
