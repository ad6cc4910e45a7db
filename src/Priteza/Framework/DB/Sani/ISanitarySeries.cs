/*
 * A named series of a sanitary database into which elements can be saved.
 */
namespace Priteza.Framework.DB.Sani
{
    public interface ISanitarySeries
    {
        string Name { get; }

        void SaveElement(object item);
    }
}
