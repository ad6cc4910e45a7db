/*
 * Keeps the tag, version and encoding of a VRML header line, which default to resource strings.
 * ReadHeader splits the first line on spaces and throws ParseFailure for a wrong tag or an
 * unsupported version, but it accepts any encoding. WriteHeader writes the three parts joined by
 * spaces and then a line break.
 */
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
			// A missing line becomes an empty string, which still yields one part, so it goes
			// through the tag check as an empty tag.
			string[] parts = (reader.ReadLine() ?? string.Empty).Split(' ');
			if (parts == null)
			{
				return;
			}
			if (parts.Length != 0)
			{
				this.tag = parts[0];
				if (this.Tag != ResourceStrings.HeaderTag)
				{
					throw new ParseFailure((ResourceStrings.InvalidFileError));
				}
			}
			if (parts.Length > 1)
			{
				this.version = parts[1];
				if (this.version != ResourceStrings.VersionTag)
				{
					throw new ParseFailure((ResourceStrings.UnsupportedVersionError + "\n" + ResourceStrings.SupportedVersionMessage));
				}
			}
			// Any parts after the third are ignored.
			if (parts.Length > 2)
			{
				this.encoding = parts[2];
			}
		}

		public void WriteHeader(ValueWriter writer)
		{
			writer.WriteLine(this.Tag + " " + this.Version + " " + this.Encoding);
			writer.WriteLineBreak();
		}
	}
}
