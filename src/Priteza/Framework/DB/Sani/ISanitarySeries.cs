namespace Priteza.Framework.DB.Sani
{
    /// <summary>A series (product line) of a sanitary database.</summary>
    public interface ISanitarySeries
    {
        string Name { get; }

        /// <summary>Stores a copy of the item (a room element, a tile) in the series.</summary>
        void SaveElement(object item);
    }
}
