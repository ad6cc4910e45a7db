/*
 * A GZipStream fixed to compression; disposing it also closes the wrapped stream.
 */
using System.IO;
using System.IO.Compression;

namespace Priteza.Framework.Util.ZipCompression.GZip
{
    public class GZipOutputStream : GZipStream
    {
        public GZipOutputStream(Stream baseOutputStream)
            : base(baseOutputStream, CompressionMode.Compress)
        {
        }
    }
}
