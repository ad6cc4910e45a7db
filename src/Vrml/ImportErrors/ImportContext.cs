/*
 * Keeps the current import's error reporter and token reader in static properties, so code can
 * read them without having them passed in. The values are shared process-wide and stay until they
 * are reassigned.
 */
namespace Vrml.ImportErrors
{
    class ImportContext
    {
        #region c-tor

        private static App.Import.ErrorReporter currentErrorReporter;

        //Obiekt Parsera
        private static Vrml.Parsing.TokenReader currentReader;

        /// <summary>
        /// Private, so the class is never instantiated and all access goes through the static
        /// members.
        /// </summary>
        private ImportContext()
        {
        }

        #endregion

        #region funkcje

        public static App.Import.ErrorReporter CurrentErrorReporter
        {
            get { return currentErrorReporter; }
            set { currentErrorReporter = value; }
        }

        public static Vrml.Parsing.TokenReader CurrentReader
        {
            get { return currentReader; }
            set { currentReader = value; }
        }

        #endregion
    }

}
