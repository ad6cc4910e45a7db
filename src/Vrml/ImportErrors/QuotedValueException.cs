namespace Vrml.ImportErrors
{
    using VrmlStrings;

	internal class QuotedValueException : ImportException
	{
        #region c-tor

		public QuotedValueException(string name)
			: base(ResourceStrings.UnknownFieldMessage + " \"" + name + "\".")
		{
		}

        #endregion
	}

}
