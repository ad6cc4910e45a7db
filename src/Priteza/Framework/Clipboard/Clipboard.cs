/*
 * Application-level clipboard that holds one object at a time and raises ContentChanged whenever
 * SetData is called.
 */
using System;
using Priteza.Framework.UI.Auxiliary;

namespace Priteza.Framework.Clipboard
{
    public static class Clipboard
    {
        private static DataReference s_data;

        public static event EventHandler ContentChanged;

        public static bool IsEmpty
        {
            get { return s_data == null || s_data.Object == null; }
        }

        public static void SetData(object data)
        {
            // Serializable data is stored as Copier.SerializationClone's result, and anything else
            // as passed; null clears the clipboard yet still raises the event, with a null sender.
            object copy = data != null && data.GetType().IsSerializable ? Copier.SerializationClone(data) : data;
            s_data = copy == null ? null : new DataReference(copy);
            ContentChanged?.Invoke(null, EventArgs.Empty);
        }

        public static DataReference GetDataReference()
        {
            return s_data;
        }

        public static Type GetObjectType()
        {
            // Null when empty, otherwise the stored object's runtime type.
            return IsEmpty ? null : s_data.Object.GetType();
        }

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
