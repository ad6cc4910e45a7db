namespace Priteza.Framework.Module.Resource
{
    /// <summary>
    /// Base of a module's string table: the public static string fields of the subclass are its texts,
    /// in English until a translation replaces them.
    /// </summary>
    public abstract class StringTranslator
    {
        protected StringTranslator()
        {
        }
    }
}
