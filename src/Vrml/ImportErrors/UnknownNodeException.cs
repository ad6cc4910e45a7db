/*
 * ImportException whose message is UnknownNodeMessage followed by the node name in quotes and a
 * period, for example "Box" gives: ` "Box".`
 */
namespace Vrml.ImportErrors
{
    using VrmlStrings;

	internal class UnknownNodeException : ImportException
	{
        #region konstr

		public UnknownNodeException(string name)
			: base(ResourceStrings.UnknownNodeMessage + " \"" + name + "\".")
		{
		}

        #endregion
	}

}
