/*
 * Reads VRML text on top of StreamReader, skipping '#' comments and tracking line and column
 * numbers. It converts tokens into doubles, booleans, integers, vectors and colors. The value
 * readers take text from ReadToken and turn format errors into ParseFailure with a resource
 * message. End of stream appears as '\0' from ReadChar and as char.MaxValue from
 * PeekSkippingComments. WhitespaceSet lists the separator characters, including the comma.
 */
namespace Vrml.Parsing
{
    using System;
    using System.Drawing;
    using System.IO;
    using PritezaMath;

    public partial class TokenReader : StreamReader
    {
        #region funkcje

        //To określa numer linii
        private int lineNumber;

        public int LineNumber
        {
            get { return lineNumber; }
        }

        /// <summary>
        /// Counts calls to the Read(char[], int, int) override since the last line start, not
        /// characters read. NextLine sets it to 1, and each call adds 1 whatever count it asks for.
        /// </summary>
        private int columnNumber;

        /// <summary>
        /// Aktualna pozycja znaku
        /// </summary>
        public int ColumnNumber
        {
            get { return columnNumber; }
        }

        public static string BlankText
        {
            get { return blankText; }
        }

        private string pendingText;

        private string PendingText
        {
            get { return pendingText; }
            set { pendingText = value; }
        }

        /// <summary>
        /// To inkrementuje ilosc linii,tzn jest to w razie bledow w parserze
        /// </summary>
        private void NextLine()
        {
            lineNumber++;
            columnNumber = 1; //Reset position
        }

        /// <summary>
        /// The line is counted even when base.ReadLine returns null at end of stream.
        /// </summary>
        public override string ReadLine()
        {
            NextLine();
            return base.ReadLine();
        }

        public override int Read(char[] buf, int startIndex, int count)
        {
            columnNumber++;
            return base.Read(buf, startIndex, count);
        }

        /// <summary>
        /// Funkcja to odczytu nastepnego znaku z pliku,funkcja zdefiniowana powyzej
        /// </summary>
        private char ReadChar(bool skipComments)
        {
            // A new buffer holds '\0', and Read leaves it untouched at end of stream, so end of
            // input comes back as '\0'.
            char[] buffer = new char[1];
            this.Read(buffer, 0, 1);

            if (buffer[0] == '\n')
                this.NextLine();

            // ReadLine drops the rest of the comment line and the recursive ReadChar fetches the
            // next character, so with skipComments true the result is never '#'.
            if (skipComments)
                //ignorujemy ewentualne linie komentarza zazaczone przez #
                while (buffer[0] == '#')
                {
                    this.ReadLine();
                    buffer[0] = this.ReadChar();
                }
            return buffer[0];
        }

        private char ReadChar()
        {
            // Domylnie pierwszy argument brany jest jako true
            return this.ReadChar(true);
        }

        //Funkcja przeznaczona do odczytu literalow, odczyta wszystkie znaki pomiedzy cudzyslowami
        private string ReadQuotedString()
        {
            // Expects to be positioned before the opening quote, which the first ReadChar
            // consumes. Later reads pass skipComments false, so a '#' inside the literal is kept.
            // Example: "a\"b" yields a"b, while "c:\d" keeps its backslash because 'd' is not an
            // escapable character.
            string text = "";
            // Pomijamy pierwszy cudzyszow
            char symb = this.ReadChar();

            // Czytamy do nastepnego cudzyslowu; \\ and \" stand for \ and "
            while ((symb = this.ReadChar(false)) != '\"' && symb != '\0')
                text += (symb == '\\' && (this.Peek() == '\\' || this.Peek() == '\"') ? this.ReadChar(false) : symb).ToString();

            // An empty literal "" gives null instead of an empty string. Because scanning also
            // stops at '\0', an unterminated literal returns whatever was read before end of
            // stream.
            if (text != "")
                return text;
            else
                return null;
        }

        /// <summary>
        /// Konwertujemy znaki na duble
        /// </summary>
        public double ReadDouble()
        {
            try
            {
                string token = this.ReadToken();
                return Convert.ToDouble(token.Replace(".",
                  System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.
                  NumberDecimalSeparator));
            }
            catch (FormatException)
            {
                // Only FormatException is turned into ParseFailure; other exceptions pass through
                // unchanged.
                throw new Vrml.ImportErrors.ParseFailure(VrmlStrings.ResourceStrings.FloatExpected);
            }
        }

        /// <summary>
        /// Funkcja okreslajaca typy zmiennych True/False
        /// </summary>
        public bool ReadBoolean()
        {
            string token = this.ReadToken();

            // The match is case-sensitive, so "true" or "False" throws ParseFailure.
            if (token == "TRUE")
                return true;

            if (token == "FALSE")
                return false;

            throw new Vrml.ImportErrors.ParseFailure(VrmlStrings.ResourceStrings.BooleanExpected);
        }

        /*Poniższe 3 funkcje korzystają z powyższych funkcji jednak używaja dla typu
          Float2,Float3 oraz Color*/
        public Float3 ReadFloat3()
        {
            // Components are read in file order X, Y, Z, and each is narrowed from double to
            // float.
            float X = (float)this.ReadDouble();
            float Y = (float)this.ReadDouble();
            float Z = (float)this.ReadDouble();
            return new Float3(X, Y, Z);
        }

        public Float2 ReadFloat2()
        {
            float X = (float)this.ReadDouble();
            float Y = (float)this.ReadDouble();
            return new Float2(X, Y);
        }

        public Color ReadColor()
        {
            float component;

            // Each component is expected in 0..1 and is scaled to 0..255. Example: 0.5 gives
            // 127.5, and Math.Round's default round-half-to-even makes it 128. A value of 1.2
            // gives 306, which is clamped to 255.
            component = (float)this.ReadDouble();
            component *= 255;
            component = (float)System.Math.Round(component);
            // Only the upper bound is clamped. A component that rounds below 0 makes
            // Convert.ToByte throw OverflowException rather than ParseFailure.
            component = (component > 255) ? 255 : component;
            byte red = System.Convert.ToByte(component);

            component = (float)this.ReadDouble();
            component *= 255;
            component = (float)System.Math.Round(component);
            component = (component > 255) ? 255 : component;
            byte green = System.Convert.ToByte(component);

            component = (float)this.ReadDouble();
            component *= 255;
            component = (float)System.Math.Round(component);
            component = (component > 255) ? 255 : component;
            byte blue = System.Convert.ToByte(component);

            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Konwertujemy tekst na liczbe calkowita
        /// </summary>
        public int ReadInt()
        {
            try
            {
                string token = this.ReadToken();
                // Example: "0xFF" parses in base 16 as 255, and "0xFFFFFFFF" gives -1. A decimal
                // "3000000000" overflows and becomes IntegerTooBig.
                return token.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(token, 16) : Convert.ToInt32(token);
            }
            catch (FormatException)
            {
                throw new Vrml.ImportErrors.ParseFailure(VrmlStrings.ResourceStrings.IntegerExpected);
            }
            catch (OverflowException)
            {
                throw new Vrml.ImportErrors.ParseFailure(VrmlStrings.ResourceStrings.IntegerTooBig);
            }
        }

        /// <summary>
        /// Omija linie komentarza, czyli ignorujemy znaki posle znakow #
        /// </summary>
        private char PeekSkippingComments()
        {
            //sprawdz czy znak to #
            while (base.Peek() == '#')
                this.ReadLine();
            // At end of stream base.Peek returns -1, which the cast turns into char.MaxValue, the
            // same value as endMarker.
            return (char)base.Peek();
        }

        public static string blankText = "";

        /// <summary>
        /// Matches the value PeekSkippingComments returns once the stream is exhausted.
        /// </summary>
        private static char
             endMarker = char.MaxValue;

        #endregion
    }

    internal class WhitespaceSet
    {
        #region c-tor

        //Inicjalizacja indeksatora
        private WhitespaceSet()
        {
            // Instance fills the static set once, so the set is ready before any IsWhitespace
            // call.
            Characters.Add(' ');
            Characters.Add('\t');
            Characters.Add('\n');
            Characters.Add('\r');
            Characters.Add('\f');
            // '\0' is what ReadChar returns at end of stream, so end of input counts as a
            // separator.
            Characters.Add('\0');
            // VRML97 treats commas as whitespace, so "1, 2, 3" separates like "1 2 3".
            Characters.Add(',');
        }

        #endregion

        #region funckje

        private static CharSet Characters
        {
            get { return characters; }
        }

        // Indeksator do usuwania biaych znakow
        private static CharSet characters = new CharSet();

        /// <summary>
        /// Must stay after the characters initializer: static initializers run in textual order,
        /// and the constructor adds to Characters.
        /// </summary>
        public static WhitespaceSet Instance = new WhitespaceSet();

        public bool IsWhitespace(char character)
        {
            return Characters.Contains(character);
        }

        #endregion
    }
}
