/*
 * ImportException that TokenReader throws when a token doesn't hold the expected value.
 */
namespace Vrml.ImportErrors
{
    using VrmlStrings;

	internal class ParseFailure : ImportException
	{
        #region konstr

		public ParseFailure(string message)
			: base(message)
		{
		}

        #endregion
	}

}
