/*
 * Writes values into a gzip-compressed file, where WriteLine only adds a space and WriteLineBreak
 * makes the real line break.
 */
using System.IO;
using Priteza.Framework.Util.ZipCompression.GZip;

namespace Vrml.Writing
{
	internal class GZipWriter : ValueWriter
	{
		public GZipWriter(string path)
			: base(new GZipOutputStream(File.Create(path)))
		{
		}

		public override void WriteLineBreak()
		{
			base.WriteLine();
		}

		public override void WriteLine()
		{
			base.Write(" ");
		}
	}
}
