/*
 * Looks up drawing layers by a pair of work mode category and view mode, converted to the same
 * integer key that DraftElementManager builds.
 */
using System.Collections.Generic;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.UI;

namespace Priteza.Framework.DraftElements
{
    public static class ViewDrawingConfiguration
    {
        private static readonly Dictionary<AssociatedMode, DrawingLayers> s_layers = new Dictionary<AssociatedMode, DrawingLayers>();

        public static DrawingLayers GetActiveDrawingLayers(WorkModeCategory category, ViewModes viewMode)
        {
            DrawingLayers layers;
            // A pair with no entry gets DrawingLayers.Empty, whose empty type list makes every
            // type visible.
            return s_layers.TryGetValue(new AssociatedMode((int)category, (int)viewMode), out layers) ? layers : DrawingLayers.Empty;
        }
    }
}
