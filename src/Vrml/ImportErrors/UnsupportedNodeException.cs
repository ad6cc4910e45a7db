namespace Vrml.ImportErrors
{
    using VrmlStrings;

	/// <summary>
	/// Parsing error exception class
	/// </summary>
	internal class UnsupportedNodeException : ImportException
	{
        #region konstr

		//Standardowy powodujący tzw. problemy z parserem plików 3d
		public UnsupportedNodeException(string name)
			: base(ResourceStrings.UnsupportedNodeMessage + " \"" + name + "\". " + ResourceStrings.IgnoringMessage)
		{
		}

        #endregion
	}

}
