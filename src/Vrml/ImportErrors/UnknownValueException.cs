namespace Vrml.ImportErrors
{
    using VrmlStrings;

	internal class UnknownValueException : ImportException
	{
        #region konstr

		public UnknownValueException(string name)
			: base(ResourceStrings.UnknownNodeMessage + " \"" + name + "\".")
		{
		}

        #endregion
	}

}
