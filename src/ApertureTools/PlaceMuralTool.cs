/*
 * Runs the move and rotate tool for the current mural. Setup detaches furniture, accessories and
 * opposite objects, wraps the mural in a RoomElementObject and hides the original. Attach turns
 * off joining on the mural's joinable surfaces and records them, and Deactivate turns it back on
 * if the mural still belongs to a room. Release makes the original visible again and refreshes
 * connections of the surfaces collected at setup.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Util;
using EditorTools;
using PlaceTools;
using Snapping;

namespace ApertureTools
{
    internal sealed partial class PlaceMuralTool : RotateToolBase<RoomElementObject>
    {
        /// <summary>
        /// This list is filled by DetachFurnitureAndAccessories during setup. Release consumes it
        /// and sets it to null.
        /// </summary>
        private List<Surface> _joinedSurfaces;
        /// <summary>
        /// Holds the surfaces whose CanJoin was switched off in Attach, so only those are
        /// re-enabled. It is null outside the span from Attach to Deactivate.
        /// </summary>
        private List<Surface> _advancedJoinedSurfaces;


        private bool _switchToNearestViewAtMuralLightPlacement;
        public PlaceMuralTool(ToolManager2 app)
            : base(app)
        {
        }


        public override bool CanActivate()
        {
            if (Get.CurMural == null) return false;
            // A corner mural is accepted only when its back and left sides are close to
            // perpendicular.
            if (Get.CurMural is CornerMural)
            {
                var mural = (CornerMural)Get.CurMural;

                var vector = new Priteza.Geom2D.Vector2D(mural.BackSide.StartPoint, mural.BackSide.EndPoint);
                var vector1 = new Priteza.Geom2D.Vector2D(mural.LeftSide.StartPoint, mural.LeftSide.EndPoint);

                // The absolute angle is converted to degrees and must lie within 1 degree of 90.
                // Sides at 90.5 degrees pass, while sides at 92 degrees reject the tool.
                if (System.Math.Abs(System.Math.Abs(vector.GetAngle(vector1)) * (180 / System.Math.PI) - 90) > 1) return false;
            }

            if (Get.CurMural is RoofCornerMural) return false;

            if (Get.CurMural is PipeShaftMural) return false;

            return true;
        }


        protected override void OnSetupTool()
        {
            var mural = Get.CurMural;

            // The surfaces that were joined before detaching come back through the out parameter
            // for use in Release.
            FurnitureDetacher.DetachFurnitureAndAccessories(mural, true, out _joinedSurfaces);

            // Opposite objects are detached with false here. Deactivate calls the same method with
            // true.
            EdgeSelector.DetachOppositeObjects(mural, false);

            using (new WaitCursor())
            {
                LightObject = new RoomElementObject(mural);
            }
            // The original is hidden only after the wrapper exists, and InitializeTool then runs
            // on that wrapper.
            HideMural(mural);
            InitializeTool();
        }


        private void HideMural(Mural mural)
        {
            mural.Visible = false;
            // Counter-top murals also invalidate furniture on the current level's walls before the
            // shared geometry update.
            if (mural is CounterTopMural)
            {
                ChangeManager.Invalidate(null, Get.CurLevel.Walls, ChangeAspect.Furniture);
            }
            ChangeManager.Invalidate(mural, ChangeAspect.Geometry);
            ChangeManager.PerformUpdate();
        }

        public override void Attach()
        {
            base.Attach();
            // The horizontal-lines flag is set or cleared on every attach, so the result depends
            // only on the current mural's type.
            if (Get.CurMural is CornerMural)
                GuiParams.Mode &= ~ToolModeKind.DrawHorizontalLinesParallelToZAxis;
            else
                GuiParams.Mode |= ToolModeKind.DrawHorizontalLinesParallelToZAxis;

            DisableSurfaceJoining();

            // This subscription is paired with IgnoreOnCurrentChange in Deactivate.
            Get.CurRoom.Murals.SubscribeOnCurrentChange(OnCurrentMuralChanged);

            Get.UIManager.NotifyPlaceTool3DStateChanged(true, true);
            Get.UIManager.StandardToolBar3D.ShowLocateParamsPanel(false, false, false);
        }

        public override void Deactivate()
        {
            base.Deactivate();

            var mural = Get.CurMural;
            // Joining is restored only for a mural that still exists and sits in a room. The
            // recorded list is cleared in either case.
            if (mural != null && mural.Room != null)
            {
                EdgeSelector.DetachOppositeObjects(mural, true);

                RestoreSurfaceJoining();
            }

            _advancedJoinedSurfaces = null;

            Get.CurRoom.Murals.IgnoreOnCurrentChange(OnCurrentMuralChanged);

            Get.UIManager.NotifyPlaceTool3DStateChanged(false, true);
            Get.UIManager.StandardToolBar3D.HideLocateParamsPanel();
        }

        public override void Release()
        {
            // Release unhides the original only if it is still hidden.
            if (LightObject != null && LightObject.OriginalObject != null && !LightObject.OriginalObject.Visible)
            {
                LightObject.OriginalObject.Visible = true;
            }


            if (_joinedSurfaces != null)
            {
                // Connections are updated only for a non-empty list, and setting the field to null
                // makes a repeat Release skip this step.
                if (_joinedSurfaces.Count > 0)
                {
                    DataModelUpdator.UpdateAllConnectionsInCollection(_joinedSurfaces);
                }
                _joinedSurfaces = null;
            }

            base.Release();
        }

        private void DisableSurfaceJoining()
        {
            _advancedJoinedSurfaces = new List<Surface>();
            foreach (var item in Get.CurMural.AllSurfaces)
            {
                // Only surfaces that could join are recorded, so RestoreSurfaceJoining re-enables
                // exactly these.
                if (item.CanJoin)
                {
                    _advancedJoinedSurfaces.Add(item);
                    item.CanJoin = false;
                }
            }


        }

        private void RestoreSurfaceJoining()
        {
            // The list is null if Attach never ran or if Deactivate has already cleared it.
            if (_advancedJoinedSurfaces == null) return;

            foreach (var item in _advancedJoinedSurfaces)
            {
                item.CanJoin = true;
            }
            // After joining is re-enabled, the opposite connections are restored first and then
            // all connections of the mural's room are recomputed.
            Get.CurMural.RestoreOppositeConnections();
            DataModelUpdator.UpdateAllRoomConnections(Get.CurMural.Room);
        }
    }
}
