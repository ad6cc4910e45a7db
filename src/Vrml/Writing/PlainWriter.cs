/*
 * Writes to an uncompressed file. Both WriteLine overloads end with a space instead of a newline,
 * and only WriteLineBreak ends the line.
 */
namespace Vrml.Writing
{
	internal class PlainWriter : ValueWriter
	{
		public PlainWriter(string path)
			: base(path)
		{
		}

		public override void WriteLine(string str)
		{
			this.Write(str + " ");
		}

		public override void WriteLine()
		{
			this.Write(" ");
		}

		public override void WriteLineBreak()
		{
			base.WriteLine();
		}
	}
}
