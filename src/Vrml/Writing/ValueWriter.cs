/*
 * Abstract StreamWriter that formats numbers, booleans, vectors and colors as VRML text, sending
 * each value through Write(string) so subclasses see every value as text. Numbers pass through
 * GeometryHelper.FloatToInvariantString after narrowing to float. Booleans become TRUE or FALSE,
 * which TokenReader.ReadBoolean accepts, and vector components are separated by single spaces. The
 * WriteLine overloads write the value and then call WriteLine().
 */
namespace Vrml.Writing
{
    using System;
    using System.Globalization;
    using System.IO;
    using PritezaMath;

    /// <summary>
    /// Klasa odpowiadaj za tworzenie pliku tekstowego, oraz dorzucanie zmiennych stringowych bez tworzenia nowego stringa znacznie ulatwia to prace
    /// </summary>
    public abstract class ValueWriter : StreamWriter
    {
        /// <summary>
        /// Sciezka do pliku jaki chcesz otworzyc
        /// </summary>
        private readonly string path;

        /// <summary>
        /// Static, so one count is shared by every writer. The path constructor resets it to 0, but
        /// the stream constructor does not.
        /// </summary>
        private static int tabulation = 0;

        public abstract void WriteLineBreak();

        #region c-tor

        public ValueWriter(string path)
            : base(path)
        {
            tabulation = 0;
            this.path = path;
        }

        /// <summary>
        /// path is not set here, so FilePath is null for writers made from a stream.
        /// </summary>
        protected ValueWriter(Stream stream)
            : base(stream)
        {
        }

        #endregion

        #region funkcje

        protected string FilePath
        {
            get { return this.path; }
        }

        protected static int OpenCount
        {
            get { return tabulation; }
            set { tabulation = value; }
        }

        public override void Write(int value)
        {
            this.Write(value.ToString());
        }

        /// <remarks>
        /// Jest to nowe Write, ktre uywamy w programie
        /// </remarks>
        public override void Write(double value)
        {
            // The value is narrowed to float first, so any precision beyond float is lost before
            // formatting.
            this.Write(App.Materials.GeometryHelper.FloatToInvariantString((float)value));
        }

        public void WriteVector3(Float3 vector)
        {
            this.Write(App.Materials.GeometryHelper.FloatToInvariantString(vector.X) + " " + App.Materials.GeometryHelper.FloatToInvariantString(vector.Y) + " " + App.Materials.GeometryHelper.FloatToInvariantString(vector.Z));
        }

        public void WriteVector2(Float2 vector)
        {
            this.Write(App.Materials.GeometryHelper.FloatToInvariantString(vector.X) + " " + App.Materials.GeometryHelper.FloatToInvariantString(vector.Y));
        }

        public override void Write(bool value)
        {
            this.Write(value.ToString().ToUpper(CultureInfo.InvariantCulture));
        }

        public void WriteColor(System.Drawing.Color color)
        {
            // Each channel is written as a fraction rounded to two places. Example: R=127 gives
            // 0.498, written as 0.5, which ReadColor reads back as 128, so not every byte value
            // survives a write and read.
            this.Write(System.Math.Round(color.R / 255f, 2));
            this.Write(" ");
            this.Write(System.Math.Round(color.G / 255f, 2));
            this.Write(" ");
            this.Write(System.Math.Round(color.B / 255f, 2));
        }

        public override void WriteLine(int value)
        {
            this.Write(value);
            this.WriteLine();
        }

        public override void WriteLine(double value)
        {
            this.Write(value);
            this.WriteLine();
        }

        public void WriteVector3Line(Float3 vector)
        {
            this.WriteVector3(vector);
            this.WriteLine();
        }

        public void WriteVector2Line(Float2 vector)
        {
            this.WriteVector2(vector);
            this.WriteLine();
        }

        public override void WriteLine(bool value)
        {
            this.Write(value);
            this.WriteLine();
        }

        public void WriteColorLine(System.Drawing.Color color)
        {
            this.WriteColor(color);
            this.WriteLine();
        }
        #endregion
    }

}
