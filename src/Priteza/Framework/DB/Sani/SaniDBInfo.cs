/*
 * Immutable description of one sanitary database: its id, its folder and whether it may be
 * written.
 */
namespace Priteza.Framework.DB.Sani
{
    public class SaniDBInfo
    {
        /// <summary>
        /// SaniDBManager compares this id case-insensitively to decide writability.
        /// </summary>
        public const string CUSTOM_DATABASE_ID = "Custom";

        public SaniDBInfo(string id, string folder, bool writable)
        {
            Id = id;
            Folder = folder;
            Writable = writable;
        }

        public string Id { get; }

        public string Folder { get; }

        public bool Writable { get; }
    }
}
