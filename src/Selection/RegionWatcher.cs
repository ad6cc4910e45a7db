/*
 * Keeps a 3D select tool in step with the current region. While attached, it listens for region
 * changes and settings changes and answers both, like tool completion, by calling OnLeave. The
 * attached flag pairs each subscription in Attach with one removal in OnDeactivate2, so repeated
 * attaches do not stack handlers. HighlightSections refreshes section highlighting for the current
 * tiled region and its tiled siblings in five work modes.
 */
namespace Selection
{
    using Priteza.Geom3D.Gui;
    using Priteza.Framework.UI;
    using Priteza.Datamodel.Document;
    using Priteza.Datamodel.Regions;
    using System;
    using System.Linq;

    internal partial class RegionWatcher : EditorTools.Select3DTool
    {
        private readonly CustomGuiElement startingPointGui = new CustomGuiElement("CustomGuiElement::m_startingPointGui");
        /// <summary>
        /// True between a subscribing Attach and the next OnDeactivate2; it guards against double
        /// subscription and against removal without a prior subscription.
        /// </summary>
        private bool attached;

        public RegionWatcher(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override void Attach()
        {
            base.Attach();
            if (!this.attached)
            {
                Updator.CurRegion.Change += new SelChangeHandler(this.OnRegionChanged);
                Priteza.Framework.Get.PritezaSettings.SettingChanged += new EventHandler<Priteza.Framework.Settings.SettingChangedEventArgs>(this.vsettings_SettingChanged);
                this.attached = true;
            }
        }

        private void vsettings_SettingChanged(object sender, Priteza.Framework.Settings.SettingChangedEventArgs e)
        {
            this.OnLeave();
        }

        private void OnRegionChanged()
        {
            this.OnLeave();
        }

        public override void OnDeactivate2()
        {
            base.OnDeactivate2();
            if (this.attached)
            {
                // Removing with a new delegate instance works because C# delegates compare equal
                // by target and method.
                Updator.CurRegion.Change -= new SelChangeHandler(this.OnRegionChanged);
                Priteza.Framework.Get.PritezaSettings.SettingChanged -= new EventHandler<Priteza.Framework.Settings.SettingChangedEventArgs>(this.vsettings_SettingChanged);
                this.attached = false;
            }
        }

        protected override void OnComplete()
        {
            this.OnLeave();
        }

        private void HighlightSections()
        {
            #region section highlighting
            // Highlighting applies only in these five work modes; in any other mode the method
            // does nothing.
            if (Priteza.Framework.Get.UIManager.WorkMode == WorkModes.WallAperture || Priteza.Framework.Get.UIManager.WorkMode == WorkModes.WallSubaperture || Priteza.Framework.Get.UIManager.WorkMode == WorkModes.WallSill || Priteza.Framework.Get.UIManager.WorkMode == WorkModes.Room || Priteza.Framework.Get.UIManager.WorkMode == WorkModes.RoomCounterTop)
            {
                // Returns before touching any sibling when there is no tiled current region or no
                // surface construction, when its area is empty, or when the construction is hidden
                // or not visible.
                TiledRegion tiledRegion = Priteza.Framework.Get.CurRegion as TiledRegion; if (tiledRegion?.Surface?.Construction == null) return;
                if (tiledRegion.Area.IsEmpty()) return;
                if (tiledRegion.Surface.Construction.Hidden || !tiledRegion.Surface.Construction.Visible) return;

                UpdateSectionHighlighting(tiledRegion);

                // The current region is excluded because it was updated just above; siblings are
                // updated without the emptiness and visibility checks applied to it.
                foreach (TiledRegion tiledRegion2 in RegionRegistry.SiblingRegions().OfType<TiledRegion>().Where(x => x != tiledRegion))
                    UpdateSectionHighlighting(tiledRegion2);
            }
            #endregion
        }
    }
}
