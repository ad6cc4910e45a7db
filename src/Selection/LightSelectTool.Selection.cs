/*
 * Part of the light selection tool. When it attaches, it draws a camera-facing pickable circle at
 * each light of the document. When a pick is made, it resolves the pick to a light and selects it,
 * or falls back to the base selection.
 */
using System.Drawing;
using App.RoomEditor;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;

namespace Selection
{
    internal partial class LightSelectTool
    {
        public override void Attach()
        {
            base.Attach();
            UpdateGuiObject();
        }

        protected override IReadyCheck CreateSelection(object picked, Point3D point, bool multiselection)
        {
            // A lookup at the mouse position wins when a view exists, then a picked Light, then
            // the light behind a picked circle marker.
            Light light = (View != null ? SceneLookup.FindLightAt(new Point2D(MouseX, MouseY), Manager) : null) ?? picked as Light ?? (picked as ColoredCircle3DPrimitive)?.AssociatedObject as Light;
            return light != null ? new LightSelection(light, multiselection) : base.CreateSelection(picked, point, multiselection);
        }

        private void UpdateGuiObject()
        {
            // Markers are rebuilt from scratch, so lights that were removed lose their circles.
            m_lightsGui.RemoveAllPrimitives();
            var lights = Get.Document?.Lights;
            if (lights != null)
            {
                foreach (Light light in lights)
                {
                    // The current light is orange, other enabled lights yellow and disabled ones
                    // gray.
                    Color color = light == lights.Current ? Color.Orange : light.IsEnabled ? Color.Yellow : Color.Gray;
                    m_lightsGui.AddPrimitive(new ColoredCircle3DPrimitive { Center = light.Position, Radius = 50, NumberSegments = 24, IsCameraFaced = true, Color = color, AssociatedObject = light, IsPickable = true, IsEnabled = true, IsVisibleBehindObjectsInSpace = true });
                }
            }
            ShowGui(m_lightsGui);
            Redraw();
        }
    }
}
