using System;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.ModuleCommunications;

namespace PlaceTools
{
    /// <summary>
    /// The base of the placing tools: the tool's work is applied by <see cref="Commit"/> (<see cref="AP"/>),
    /// after which the tool hands over to the default tool; an update lock holds back view updates meanwhile.
    /// </summary>
    internal class ToolBase : EditorTools.ToolBase
    {
        private bool updateLocked;

        protected ToolBase(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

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

        /// <summary>A continuous tool starts again after each commit instead of handing over to the default tool.</summary>
        public virtual bool IsContinuous
        {
            get { return false; }
        }

        /// <summary>What the tool keeps to restore or reuse (e.g. the clipboard content it pasted).</summary>
        public object StoredMemento { get; set; }

        public virtual void OnCancel()
        {
            Get.UIManager.SetDefaultToolType();
        }

        public virtual void Commit()
        {
            AP();
        }

        /// <summary>Enter commits the tool's work.</summary>
        public override void OnAccept()
        {
            Commit();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            if (updateLocked)
                bt();
        }

        /// <summary>Applies the tool's work, then starts again (continuous tools) or hands over to the default tool.</summary>
        protected void AP()
        {
            bool locked = bfb();
            try
            {
                ApplyTool();
            }
            finally
            {
                if (locked)
                    bt();
            }
            UserInteractionAnalyzer.Instance.RecordTool3DAccept(this, InternalDescription);
            if (IsContinuous)
            {
                Reset();
                Attach();
            }
            else
            {
                Get.UIManager.SetDefaultToolType();
            }
        }

        /// <summary>The document change the tool makes when committed.</summary>
        protected virtual void ApplyTool()
        {
        }

        /// <summary>Locks the view updates; true if this call took the lock (release it with <see cref="bt"/>).</summary>
        protected bool bfb()
        {
            if (updateLocked)
                return false;
            updateLocked = true;
            return true;
        }

        /// <summary>Releases the update lock and brings the views up to date.</summary>
        protected void bt()
        {
            updateLocked = false;
            ChangeManager.PerformUpdate();
        }

        /// <summary>Refresh after a key (the preview follows the changed keys).</summary>
        protected virtual void Ad()
        {
            Redraw();
        }

        /// <summary>Refresh after the preview's connector changed.</summary>
        protected virtual void Ab()
        {
            Redraw();
        }

        /// <summary>Refresh after "update the view while typing" of the locate parameters was switched.</summary>
        protected virtual void AI()
        {
            Redraw();
        }

        /// <summary>The locate parameters (distance, angle, height) of the toolbar were changed.</summary>
        protected virtual void ani(object sender, EventArgs e)
        {
            Ad();
        }

        protected override void OnKeyUp(KeyEventArgs args)
        {
            __nef2d127de37b942baad06145(args);
        }

        /// <summary>A key was released.</summary>
        protected virtual void __nef2d127de37b942baad06145(KeyEventArgs e)
        {
        }

        /// <summary>The object under the mouse (<paramref name="restrict"/>: to the current room).</summary>
        protected object __n5feceb66ffc86f38d952786c(bool restrict)
        {
            return View?.Pick(MouseX, MouseY, restrict);
        }

        /// <summary>Shows the lights as they are now (after a light was switched or moved).</summary>
        protected void TorchLight()
        {
            if (Get.Document != null)
                ChangeManager.Invalidate(this, Get.Document.Lights, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
            Redraw();
        }

        /// <summary>The region of a surface under the mouse (a tile stands for its tiled region).</summary>
        protected Region PickedRegion()
        {
            object picked = PickedObject;
            return picked is TileRegion tile ? tile.TiledRegion : picked as Region;
        }

        /// <summary>The wall, mural, floor ... whose surface is under the mouse.</summary>
        protected Priteza.Datamodel.Architect.Construction PickedConstruction()
        {
            return PickedRegion()?.Surface?.Construction;
        }

        /// <summary>Builds the rooms and the openings of <paramref name="level"/> anew after its walls changed.</summary>
        protected void UpdateRooms(Priteza.Datamodel.Architect.Level level)
        {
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
        /// The region of kind <typeparamref name="T"/> a tool lays its material on for the picked region: the region
        /// itself if of that kind, else a new one that takes the place of the picked visible region or fills the
        /// picked main region.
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
