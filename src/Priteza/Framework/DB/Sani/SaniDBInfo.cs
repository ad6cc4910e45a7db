namespace Priteza.Framework.DB.Sani
{
    /// <summary>Where a manufacturer's sanitary database lies.</summary>
    public class SaniDBInfo
    {
        /// <summary>The id of the user's own database, to which the 3D view saves objects.</summary>
        public const string CUSTOM_DATABASE_ID = "Custom";

        public SaniDBInfo(string id, string folder, bool writable)
        {
            Id = id;
            Folder = folder;
            Writable = writable;
        }

        public string Id { get; }

        /// <summary>The folder of the database: one sub-folder per series.</summary>
        public string Folder { get; }

        public bool Writable { get; }
    }
}
