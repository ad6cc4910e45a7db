/*
 * Deep-copies an object by binary-serializing it into a memory stream and reading it back, so
 * every type in the graph must be serializable or Serialize throws; a null source returns
 * default(T).
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Priteza.Framework.UI.Auxiliary
{
    public static class Copier
    {
        public static T SerializationClone<T>(T source)
        {
            if (source == null)
                return default(T);
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                // Rewinds the stream so Deserialize reads from the start, not from the end just
                // written.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
