/*
 * Places apertures at wall corners and keeps the aperture type to window types. Activation needs
 * walls on the current level and a connector that is not a DefaultConnector. After setup, the wall
 * under a side-face connector is passed to ApplyCornerWall, and plain window holes have their
 * inner frame disabled.
 */
namespace PlaceTools
{
    using EditCommands;
    using EditorTools;
    using Priteza.Commands;
    using Priteza.Datamodel;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Datamodel.Architect.Connectors;
    using Priteza.Datamodel.Architect.Constructives;
    using Priteza.Datamodel.ThreeDObjects.Constructives;
    using Priteza.Framework;

    internal sealed partial class PlaceCornerApertureTool : PlaceApertureTool
    {
        public override string InternalDescription
        {
            get
            {
                return "Place Corner Aperture Tool";
            }
        }

        public PlaceCornerApertureTool(ToolManager2 curModel) : base(curModel)
        {
        }

        public override bool CanActivate()
        {
            if (Get.CurLevel == null)
            {
                return false;
            }
            if (Get.CurLevel.Walls.Count == 0)
            {
                return false;
            }
            return !(this.CreateConnector() is DefaultConnector);
        }

        public override void Activate()
        {
            PlacementState.ApertureToPlace = null;
            // A non-window aperture type left in the shared static settings is replaced by a
            // window hole with no constructive file name. This happens before base.Activate runs.
            if (!ApertureDimensioner.IsWindowType(PlaceApertureTool.ApertureType))
            {
                PlaceApertureTool.ApertureType = ApertureTypes.WindowHole;
                PlaceApertureTool.ConstructiveApertureFileName = string.Empty;
            }
            base.Activate();
        }

        protected override void OnSetupTool()
        {
            base.OnSetupTool();
            this.UpdateFromConnector();
        }

        private void UpdateFromConnector()
        {
            if (this.LightObject == null || this.LightObject.Connector == null)
            {
                return;
            }
            SideFaceConnector sideFaceConnector = this.LightObject.Connector as SideFaceConnector;
            // The cast requires the face construction of a side-face connector to be a Wall. Any
            // other connector kind yields null, which is still passed to ApplyCornerWall.
            Wall wall = (sideFaceConnector != null) ? ((Wall)sideFaceConnector.Face.Construction) : null;
            this.ApplyCornerWall(wall);
        }

        protected override void ApplyWindowFrame(Aperture aperture)
        {
            if (aperture == null)
            {
                return;
            }
            if (aperture.Type == ApertureTypes.WindowHole)
            {
                this.SetInnerFrameEnabled(aperture as WindowAperture, false);
            }
        }

        private Wall GetNextWallAtEnd(Wall wall)
        {
            if (wall == null)
            {
                return null;
            }
            if (wall.EndKnot.Walls.Count < 2)
            {
                return null;
            }
            // Picks the other wall at the end knot. With walls [A, B], A gives B and B gives A;
            // with [A, B, C], passing C gives A, the first entry.
            int i = (wall.EndKnot.Walls[0] == wall) ? 1 : 0;
            return wall.EndKnot.Walls[i];
        }
    }
}
