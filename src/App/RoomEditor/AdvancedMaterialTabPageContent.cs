/*
 * Shows the current region's material in a property grid, reselecting it whenever the current
 * region changes and refreshing graphics after each edit.
 */
using System.Windows.Forms;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace App.RoomEditor
{
    public class AdvancedMaterialTabPageContent : UserControl
    {
        private readonly PropertyGrid m_grid = new PropertyGrid { Name = "m_grid", Dock = DockStyle.Fill, ToolbarVisible = false };

        public AdvancedMaterialTabPageContent()
        {
            Name = "AdvancedMaterialTabPageContent";
            Controls.Add(m_grid);
            // Reports the current region rather than the grid's object, which are the same while
            // the selection is in sync.
            m_grid.PropertyValueChanged += (sender, e) => MaterialChanged(Get.CurRegion);
            Updator.CurRegion.Change += () => m_grid.SelectedObject = CurrentMaterial;
        }

        public static Material CurrentMaterial
        {
            // Null when there is no current region or it is not a VisibleRegion, leaving the grid
            // empty.
            get { return (Get.CurRegion as VisibleRegion)?.Material; }
        }

        public static void MaterialChanged(Region region)
        {
            // Invalidates the surface's construction when the region has one, else the region
            // itself, then runs the update at once.
            ChangeManager.Invalidate(region?.Surface?.Construction ?? (object)region, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }
    }
}
