using System.Collections.Generic;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.UI;

namespace Priteza.Framework.DraftElements
{
    /// <summary>The drawing layers chosen for each work mode category and view mode (by default all layers are drawn).</summary>
    public static class ViewDrawingConfiguration
    {
        private static readonly Dictionary<AssociatedMode, DrawingLayers> s_layers = new Dictionary<AssociatedMode, DrawingLayers>();

        public static DrawingLayers GetActiveDrawingLayers(WorkModeCategory category, ViewModes viewMode)
        {
            DrawingLayers layers;
            return s_layers.TryGetValue(new AssociatedMode((int)category, (int)viewMode), out layers) ? layers : DrawingLayers.Empty;
        }

        public static void SetActiveDrawingLayers(WorkModeCategory category, ViewModes viewMode, DrawingLayers layers)
        {
            s_layers[new AssociatedMode((int)category, (int)viewMode)] = layers;
        }
    }
}
