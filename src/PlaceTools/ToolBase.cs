/*
 * Adds commit and update handling to the editor tool base. Accepting calls Commit, which runs
 * ApplyTool inside an update lock, records the acceptance, then either resets and re-attaches a
 * continuous tool or returns to the default tool. The lock is a single flag: LockUpdates reports
 * whether the caller took it, so only that caller releases it, and Deactivate releases a lock
 * still held. There are also helpers for picking, redrawing, updating rooms and replacing regions.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.ModuleCommunications;

namespace PlaceTools
{
    internal class ToolBase : EditorTools.ToolBase
    {
        /// <summary>
        /// True from a successful LockUpdates until UnlockUpdates.
        /// </summary>
        private bool updateLocked;

        protected ToolBase(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        /// <summary>
        /// ToolMode defaults to PlacementMode, which defaults to ToolType, so overriding
        /// PlacementMode alone also changes ToolMode.
        /// </summary>
        public virtual EditorTools.Phase PlacementMode
        {
            get { return ToolType; }
        }

        public virtual EditorTools.Phase ToolMode
        {
            get { return PlacementMode; }
        }

        public virtual EditorTools.Stage ToolCategory
        {
            get { return ActivationMode; }
        }

        /// <summary>
        /// When false, a successful apply ends the tool by switching to the default tool type.
        /// </summary>
        public virtual bool IsContinuous
        {
            get { return false; }
        }

        public object StoredMemento { get; set; }

        public virtual void OnCancel()
        {
            Get.UIManager.SetDefaultToolType();
        }

        public virtual void Commit()
        {
            ApplyAndFinish();
        }

        /// <summary>
        /// Routes accept through Commit, so a subclass overriding Commit changes what accepting
        /// does.
        /// </summary>
        public override void OnAccept()
        {
            Commit();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            // Releases a lock left held, which also runs PerformUpdate.
            if (updateLocked)
                UnlockUpdates();
        }

        protected void ApplyAndFinish()
        {
            // locked is false when an outer caller already holds the lock, so only the outermost
            // holder unlocks; finally releases it even if ApplyTool throws, and then the recording
            // and tool switch are skipped.
            bool locked = LockUpdates();
            try
            {
                ApplyTool();
            }
            finally
            {
                if (locked)
                    UnlockUpdates();
            }
            UserInteractionAnalyzer.Instance.RecordTool3DAccept(this, InternalDescription);
            if (IsContinuous)
            {
                // A continuous tool resets and attaches again so the user can place another item.
                Reset();
                Attach();
            }
            else
            {
                Get.UIManager.SetDefaultToolType();
            }
        }

        protected virtual void ApplyTool()
        {
        }

        protected bool LockUpdates()
        {
            // Returning false tells the caller the lock is held elsewhere and must not be released
            // by it.
            if (updateLocked)
                return false;
            updateLocked = true;
            return true;
        }

        protected void UnlockUpdates()
        {
            updateLocked = false;
            // Unlocking always flushes pending changes through PerformUpdate.
            ChangeManager.PerformUpdate();
        }

        protected virtual void OnPositionEdited()
        {
            Redraw();
        }

        protected virtual void OnConnectorSet()
        {
            Redraw();
        }

        protected virtual void OnViewUpdateModeChanged()
        {
            Redraw();
        }

        protected virtual void OnLocateParamsChanged(object sender, EventArgs e)
        {
            OnPositionEdited();
        }

        protected override void OnKeyUp(KeyEventArgs args)
        {
            HandleKeyUp(args);
        }

        protected virtual void HandleKeyUp(KeyEventArgs e)
        {
        }

        protected object PickAtMouse(bool restrict)
        {
            // Null when the tool has no view.
            return View?.Pick(MouseX, MouseY, restrict);
        }

        protected void TorchLight()
        {
            // Lights are invalidated only with a document, but the update and redraw run in either
            // case.
            if (Get.Document != null)
                ChangeManager.Invalidate(this, Get.Document.Lights, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
            Redraw();
        }

        protected Region PickedRegion()
        {
            object picked = PickedObject;
            // A picked tile stands for the tiled region it belongs to.
            return picked is TileRegion tile ? tile.TiledRegion : picked as Region;
        }

        protected Priteza.Datamodel.Architect.Construction PickedConstruction()
        {
            return PickedRegion()?.Surface?.Construction;
        }

        protected void UpdateRooms(Priteza.Datamodel.Architect.Level level)
        {
            // Updates and invalidates each room's geometry, then the level's walls, and flushes
            // everything with one PerformUpdate.
            foreach (Priteza.Datamodel.Architect.Room room in level.Rooms)
            {
                room.UpdateGeometry();
                ChangeManager.Invalidate(this, room, ChangeAspect.Geometry);
            }
            level.UpdateWalls();
            ChangeManager.Invalidate(this, level.Walls, ChangeAspect.Geometry);
            ChangeManager.PerformUpdate();
        }

        protected void RefreshView()
        {
            UpdateCursor();
            Redraw();
        }

        /// <summary>
        /// Returns the picked region itself when it is already a T, without calling create. A
        /// visible region with a parent is swapped for the new one, which takes its FillsParent
        /// flag and a cloned area. Otherwise the new region is added as a parent-filling child
        /// after earlier parent-filling visible children are removed.
        /// </summary>
        protected static T LayOnRegion<T>(Region picked, Func<T> create) where T : VisibleRegion
        {
            Region region = picked is TileRegion tile ? tile.TiledRegion : picked;
            if (region == null)
                return null;
            if (region is T wanted)
                return wanted;
            T result = create();
            Region parent = region is VisibleRegion ? region.ParentRegion : null;
            if (parent != null)
            {
                result.FillsParent = region.FillsParent;
                result.Area = region.Area.Clone();
                parent.RemoveRegion(region);
                parent.AddRegion(result);
            }
            else
            {
                // ToList copies the matches first, so removing them does not change the collection
                // being iterated.
                foreach (Region old in region.Regions.OfType<VisibleRegion>().Where(r => r.FillsParent).ToList())
                    region.RemoveRegion(old);
                result.FillsParent = true;
                region.AddRegion(result);
            }
            ChangeManager.Invalidate(result.Surface?.Construction, ChangeAspect.Graphical);
            return result;
        }
    }
}
