using System;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.MaterialEditing
{
    public partial class DebugMaterialEditorToolBar
    {
        private static ChangeNotifier CreateChangeNotifier()
        {
            return new ChangeNotifier();
        }

        private void Viewer3DBrowserToolBar_ObjectInvalidated(object sender, ObjectInvalidatedEventArgs e)
        {
            if (e.InvalidatedObject != null && (e.InvalidatedObject == m_object || e.InvalidatedObject == OriginalMaterial))
            {
                m_propertyGridMaterial.Refresh();
            }
        }

        private sealed class ChangeNotifier
        {
            public event EventHandler<ObjectInvalidatedEventArgs> ObjectInvalidated
            {
                add { ChangeManager.ObjectInvalidated += value; }
                remove { ChangeManager.ObjectInvalidated -= value; }
            }
        }
    }
}
