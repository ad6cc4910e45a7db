namespace Vrml.ImportErrors
{
    using System;

	/// <summary>
	/// Base type for import errors. It carries only a message.
	/// </summary>
	internal class ImportException : Exception
	{
        #region c-tor

        //Standardowy odpowiadający za problemy z programem oraz bledy

        public ImportException(string message)
			: base(message)
		{
		}

        #endregion
	}

}
