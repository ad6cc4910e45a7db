using System.IO;
using System.IO.Compression;

namespace Priteza.Framework.Util.ZipCompression.GZip
{
    /// <summary>A stream that gzip-compresses what is written to it into the base stream.</summary>
    public class GZipOutputStream : GZipStream
    {
        public GZipOutputStream(Stream baseOutputStream)
            : base(baseOutputStream, CompressionMode.Compress)
        {
        }
    }
}
