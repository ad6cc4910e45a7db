using System;
using Priteza.Framework.UI.Auxiliary;

namespace Priteza.Framework.Clipboard
{
    /// <summary>
    /// The program's own clipboard (copy and paste of elements, tiling schemas and textures inside the program).
    /// It keeps a deep copy of what was copied; the paste tools read it through <see cref="GetDataReference"/>.
    /// </summary>
    public static class Clipboard
    {
        private static DataReference s_data;

        public static event EventHandler ContentChanged;

        public static bool IsEmpty
        {
            get { return s_data == null || s_data.Object == null; }
        }

        /// <summary>Copies <paramref name="data"/> (deeply when it is serializable) onto the clipboard.</summary>
        public static void SetData(object data)
        {
            object copy = data != null && data.GetType().IsSerializable ? Copier.SerializationClone(data) : data;
            s_data = copy == null ? null : new DataReference(copy);
            ContentChanged?.Invoke(null, EventArgs.Empty);
        }

        public static void Clear()
        {
            SetData(null);
        }

        /// <summary>The clipboard's content (null when empty).</summary>
        public static DataReference GetDataReference()
        {
            return s_data;
        }

        public static Type GetObjectType()
        {
            return IsEmpty ? null : s_data.Object.GetType();
        }

        /// <summary>What the clipboard holds.</summary>
        public sealed class DataReference
        {
            public DataReference(object obj)
            {
                Object = obj;
            }

            public object Object { get; private set; }
        }
    }
}
