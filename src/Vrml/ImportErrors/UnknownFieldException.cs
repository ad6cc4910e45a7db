/*
 * ImportException whose message is UnknownFieldMessage followed by the field name in quotes and a
 * period, for example "foo" gives: ` "foo".`
 */
namespace Vrml.ImportErrors
{
    using VrmlStrings;

	internal class UnknownFieldException : ImportException
	{
        #region c-tor

		public UnknownFieldException(string name)
			: base(ResourceStrings.UnknownFieldMessage + " \"" + name + "\".")
		{
		}

        #endregion
	}

}
