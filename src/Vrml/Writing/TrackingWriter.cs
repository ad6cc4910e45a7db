/*
 * Writes VRML text through ValueWriter, passing each string to WriteIndentation before writing it
 * and recording whether the last output ended a line. WriteLineBreak emits a newline without
 * updating that flag, unlike WriteLine. ValueWriter's number, bool and vector writers call
 * Write(string), so they also go through indentation here.
 */
namespace Vrml.Writing
{
    using PritezaMath;

    internal partial class TrackingWriter : ValueWriter
    {
        //Czy ostani znak to znak nowej linii
        private bool lastWasNewLine;

        #region c-tor

        public TrackingWriter(string path)
            : base(path)
        {
        }

        #endregion

        #region funkcje

        private bool LastWasNewLine
        {
            get { return lastWasNewLine; }
            set { lastWasNewLine = value; }
        }

        public override void WriteLine(string str)
        {
            WriteIndentation(str);
            base.Write(str);
            base.WriteLine();
            this.LastWasNewLine = true;
        }

        public override void Write(string str)
        {
            WriteIndentation(str);
            base.Write(str);
            this.LastWasNewLine = false;
        }

        public override void WriteLineBreak()
        {
            base.WriteLine();
        }

        public override void WriteLine()
        {
            base.WriteLine();
            this.LastWasNewLine = true;
        }

        #endregion
    }

}
