/*
 * Part of the 3D selection tool. It records where and when the mouse went down and passes input to
 * a mouse state tracker before the base tool. The tracker is reset whenever the tool is
 * deactivated or reset. Dragging is turned off and snapping is reported as supported. Two helpers
 * open the basket browser through the operation manager, filtered to a tile region's tile or to a
 * room object's sanitary product.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Palettes;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect.Story;
using Priteza.Datamodel.Architect.WallGeometries;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Details.Controls;
using Priteza.Datamodel.Details.Helpers.Architectural;
using Priteza.Datamodel.Details.Logic.Laydown.Melamin;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.RealTime3DExporter.Helpers;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Navigation;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Lines;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Masterplan.Dialogs.BasicProperties;
using Priteza.RealTime3DExporter.Model;
using Priteza.Resources;
using Priteza.Wrapper3D;
using Priteza.Wrapper3D.Commands;
using Priteza.Wrapper3D.Object3D;
using Priteza.Wrapper3D.Commands.Move;
using Material = Priteza.Datamodel.Materials.Material;

namespace EditorTools
{
    internal partial class Select3DTool : ToolBase
    {
        private readonly Snapping.MouseStateTracker mouseStateTracker;

        private readonly Cursor defaultCursor;
        protected readonly Cursor protectedCursor;
        private long mouseDownTicks;

        public override string InternalDescription
        {
            get { return "Select3DTool"; }
        }

        private Point mouseDownLocation;

        public void OnMouseDown(int x, int y)
        {
            mouseStateTracker.SetMouseLocation(x, y);
            mouseDownLocation = new Point(x, y);
            // Ticks are 100 ns units, so half a second is 5,000,000 ticks.
            mouseDownTicks = DateTime.Now.Ticks;
        }

        protected override bool CanDrag
        {
            get { return false; }
        }

        public override void OnDeactivate2()
        {
            base.OnDeactivate2();
            mouseStateTracker.Reset();
        }

        public override void Reset()
        { 
            base.Reset(); 
            mouseStateTracker.Reset();
        }

        protected override void HandleInput(int input)
        {
            // The tracker sees each input first; the base handler only runs when the tracker does
            // not consume it.
            if (!mouseStateTracker.HandleInput(input))
            {
                base.HandleInput(input);
            }
        }

        public override Phase ToolType
        {
            get { return Phase.Move3D; }
        }

        protected virtual bool IsSelectionLocked
        {
            get { return false; }
        }

        private void ShowTileInBasket(TileRegion region)
        {
            Tile tile = region?.Tile;
            // Nothing is shown when there is no region or the region has no tile.
            if (tile == null) return;
            // The filter takes the brand and series from the tile and preselects only this tile.
            var filters = new Priteza.Datamodel.Database.TileDatabaseFilters()
            {
                Name = FrameworkStrings.CUSTOM_FILTERS,
                Brand = tile.Brand,
                Series = tile.Series,
                SelectedTiles = new Priteza.Datamodel.Tiles.TileCollection { tile }
            };
            // The operation is called by its signature text, with the filter as the only argument.
            Get.OperationManager.Execute("void ShowBasketBrowserWithTileFilters(TileDatabaseFilters)", new object[] { filters });
        }

        private void ShowSanitaryObjectInBasket(RoomObject roomObject)
        {
            if (roomObject?.SanitaryObject == null) return;
            // In consultation mode the browser opens only while the side panel is in Layers mode.
            if (Get.UIManager.ConsultationMode && Get.UIManager.SidePanelWorkMode != SidePanelWorkModes.Layers) return;
            var filters = new Priteza.Datamodel.Database.SanitaryDatabaseFilters()
            {
                Name = FrameworkStrings.CUSTOM_FILTERS,
                Database = roomObject.SanitaryObject.Series.Database,
                Series = roomObject.SanitaryObject.Series,
                SelectedSanitaryObjects = new List<ISanitary>(new []{roomObject.SanitaryObject})
            };
            // Products of the online order database type switch the filter to the online database.
            if (roomObject.SanitaryObject != null && roomObject.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.OnlineOrder) filters.SetDBType(Priteza.Datamodel.Database.DatabaseTypes.Online);
            Get.OperationManager.Execute("void ShowBaksetBrowser(object)", new object[] { filters });
        }

        public override bool SupportsSnapping
        {
            get { return true; }
        }
    }
}
