namespace Vrml.ImportErrors
{
    class ImportContext
    {
        #region c-tor

        private static App.Import.ErrorReporter currentDocument;

        //Obiekt Parsera
        private static Vrml.Parsing.TokenReader currentReader;

        private ImportContext()
        {
        }

        #endregion

        #region funkcje

        public static App.Import.ErrorReporter CurrentDocument
        {
            get { return currentDocument; }
            set { currentDocument = value; }
        }

        public static Vrml.Parsing.TokenReader CurrentReader
        {
            get { return currentReader; }
            set { currentReader = value; }
        }

        #endregion
    }

}
