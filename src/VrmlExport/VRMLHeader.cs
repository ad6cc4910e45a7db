using System;
using Vrml.ImportErrors;
using Vrml.Parsing;
using Vrml.Writing;
using VrmlStrings;

namespace VrmlExport
{
	internal class VrmlHeader
	{
		private string tag;

		private string version;

		private string encoding;

		private string Tag
		{
			get
			{
				return this.tag;
			}
		}

		private string Version
		{
			get
			{
				return this.version;
			}
		}

		private string Encoding
		{
			get
			{
				return this.encoding;
			}
		}

		public VrmlHeader()
		{
			this.tag = ResourceStrings.HeaderTag;
			this.version = ResourceStrings.VersionTag;
			this.encoding = ResourceStrings.EncodingName;
		}

		public VrmlHeader(string version, string encoding)
		{
			this.tag = ResourceStrings.HeaderTag;
			this.version = version;
			this.encoding = encoding;
		}

		public void ReadHeader(TokenReader reader)
		{
			char[] array = new char[] { ' ' };
			string[] array2 = (reader.ReadLine() ?? string.Empty).Split(array);
			if (array2 == null)
			{
				return;
			}
			if (array2.Length != 0)
			{
				this.tag = array2[0];
				if (this.Tag != ResourceStrings.HeaderTag)
				{
					throw new ParseFailure((ResourceStrings.InvalidFileError));
				}
			}
			if (array2.Length > 1)
			{
				this.version = array2[1];
				if (this.version != ResourceStrings.VersionTag)
				{
					throw new ParseFailure((ResourceStrings.UnsupportedVersionError + "\n" + ResourceStrings.SupportedVersionMessage));
				}
			}
			if (array2.Length > 2)
			{
				this.encoding = array2[2];
			}
		}

		public void WriteHeader(ValueWriter writer)
		{
			writer.WriteLine(this.Tag + " " + this.Version + " " + this.Encoding);
			writer.WriteLineBreak();
		}
	}
}
