/*
 * Abstract base for string tables; only subclasses can be created.
 */
namespace Priteza.Framework.Module.Resource
{
    public abstract class StringTranslator
    {
        protected StringTranslator()
        {
        }
    }
}
