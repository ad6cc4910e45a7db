/*
 * Builds a scrolling, top-down panel for a room editor with three sections: a list of saved
 * viewpoints with a save button, check boxes bound to 3D display settings, and buttons that run
 * named hide and show operations. Each check box stores its getter in Tag, so UpdateChecks can
 * re-read every setting when a settings or document-change event fires. UpdatePage refills the
 * list from the current document and then refreshes the boxes. The shared m_updating flag is
 * raised during these refreshes, so programmatic changes to the list or boxes do not write
 * settings or activate a viewpoint.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.Settings;

namespace App.RoomEditor
{
    public class ViewTabPage : UserControl
    {
        private readonly ListBox m_listViewpoints = new ListBox { Name = "m_listViewpoints", Height = 160, Width = 240, IntegralHeight = false };
        private readonly FlowLayoutPanel m_panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        /// <summary>
        /// True while the page is refilling the list or re-syncing the boxes; the CheckedChanged
        /// and SelectedIndexChanged handlers do nothing while it is set.
        /// </summary>
        private bool m_updating;

        public ViewTabPage()
        {
            Name = "ViewTabPage";
            Controls.Add(m_panel);
            m_panel.Controls.Add(new Label { Text = "Viewpoints", AutoSize = true });
            m_panel.Controls.Add(m_listViewpoints);
            m_listViewpoints.SelectedIndexChanged += OnViewpointSelected;
            AddButton("Save view", OnSaveViewClick);
            m_panel.Controls.Add(new Label { Text = "3D settings", AutoSize = true });
            // The lambdas below capture this one settings instance, so they keep reading and
            // writing it even if CurrentUserSettings later returns a different object.
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            AddCheckBox("Visualization effects", () => user.EnableVisualizationEffects, v => user.EnableVisualizationEffects = v);
            AddCheckBox("Reflection", () => user.IsReflectionEnabled, v => user.IsReflectionEnabled = v);
            AddCheckBox("Shadows", () => user.IsShadowEnabled, v => user.IsShadowEnabled = v);
            // This box reads the setting directly but changes it through a named operation rather
            // than by assigning the property.
            AddCheckBox("3D tiles", () => Get.PritezaSettings.Use3DTiles, v => Get.OperationManager.Execute("void Set3DTiles(bool use3DTiles)", v));
            AddCheckBox("3D borders", () => Get.PritezaSettings.UseBumpedBorders, v => Get.PritezaSettings.UseBumpedBorders = v);
            AddCheckBox("Highlight selection", () => user.HighlightSelection, v => user.HighlightSelection = v);
            AddCheckBox("Curtains", () => user.ShowView3DCurtains, v => user.ShowView3DCurtains = v);
            AddCheckBox("Hide walls in front automatically", () => user.AutoHideWallsAndCeil, v => user.AutoHideWallsAndCeil = v);
            // Shows unchecked when there is no current level.
            AddCheckBox("Ceiling", () => Get.CurLevel != null && Get.CurLevel.Ceil.Visible, v => Get.OperationManager.Execute("View3D::void SetCurLevelCeilVisibility(bool visible)", v));
            m_panel.Controls.Add(new Label { Text = "Hide and show", AutoSize = true });
            AddOperationButton("Hide element", "View3D::void HideElement()");
            AddOperationButton("Unhide last element", "View3D::void UnhideLastElement()");
            AddOperationButton("Hide wall", "View3D::void HideWall()");
            AddOperationButton("Unhide last wall", "View3D::void UnhideLastWall()");
            AddOperationButton("Show hidden walls", "View3D::void ShowHiddenWalls()");
            AddOperationButton("Show hidden objects", "View3D::void ShowHiddenObjects()");
            Get.PritezaSettings.SettingChanged += OnSettingChanged;
            Get.PritezaSettings.CurrentUserSettings.SettingChanged += OnSettingChanged;
            // Saving a view raises UpdateViewPoints, so the list is rebuilt through this
            // subscription.
            Get.DocumentManager.UpdateViewPoints += (sender, e) => UpdatePage();
            Get.DocumentManager.OnOpenMainDocument += UpdatePage;
            ChangeManager.ModifyingDocumentEvent += UpdateChecks;
            // Fills the list and sets every box to its current value before the page is shown.
            UpdatePage();
        }

        private void AddButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, Width = 240, Height = 26 };
            button.Click += click;
            m_panel.Controls.Add(button);
        }

        private void AddOperationButton(string text, string operation)
        {
            AddButton(text, (sender, e) => Get.OperationManager.Execute(operation));
        }

        private void AddCheckBox(string text, Func<bool> get, Action<bool> set)
        {
            // Tag keeps the getter so UpdateChecks can re-read the value without knowing which
            // setting the box belongs to.
            var box = new CheckBox { Text = text, AutoSize = true, Tag = get };
            box.CheckedChanged += (sender, e) =>
            {
                // Writes only for user clicks, and only when the value really differs, so a
                // re-sync that already matches the setting causes no further setting change.
                if (!m_updating && box.Checked != get())
                    set(box.Checked);
            };
            m_panel.Controls.Add(box);
        }

        private void OnSettingChanged(object sender, SettingChangedEventArgs e)
        {
            UpdateChecks();
        }

        private void UpdateChecks()
        {
            m_updating = true;
            foreach (CheckBox box in m_panel.Controls.OfType<CheckBox>())
                box.Checked = ((Func<bool>)box.Tag)();
            m_updating = false;
        }

        public void UpdatePage()
        {
            // Clearing and refilling the list can raise SelectedIndexChanged, and the flag stops
            // that from activating a viewpoint.
            m_updating = true;
            m_listViewpoints.Items.Clear();
            // With no document the list stays empty; EmptyViewpoint entries are left out.
            foreach (Viewpoint viewpoint in Get.Document?.Viewpoints.Where(v => !(v is EmptyViewpoint)) ?? Enumerable.Empty<Viewpoint>())
                m_listViewpoints.Items.Add(viewpoint);
            m_updating = false;
            // Called after the flag is reset because UpdateChecks sets and clears the flag itself.
            UpdateChecks();
        }

        private void OnViewpointSelected(object sender, EventArgs e)
        {
            if (m_updating || !(m_listViewpoints.SelectedItem is Viewpoint viewpoint))
                return;
            // Applies the chosen viewpoint to the current room, then marks the camera as
            // graphically changed and flushes, so the 3D view redraws at once.
            Get.DocumentManager.ViewpointManager.ActivateViewpoint(viewpoint, Get.CurRoom);
            ChangeManager.Invalidate(Get.Camera, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }

        private void OnSaveViewClick(object sender, EventArgs e)
        {
            var document = Get.Document;
            // Nothing is saved when there is no document or it has no camera.
            if (document?.Camera == null)
                return;
            // The new index is one past the highest existing custom index, or 0 when there is
            // none. For example, indices 0 and 2 give 3, so an index is not reused even when
            // earlier ones were deleted.
            int index = document.Viewpoints.OfType<CustomViewpoint>().Select(v => v.CustomViewpointIndex + 1).DefaultIfEmpty(0).Max();
            var viewpoint = new CustomViewpoint(index, document.Camera) { Description = ViewpointShell.GetName(index) };
            document.Viewpoints.Add(viewpoint);
            // Raises the event that rebuilds the list through the handler added in the
            // constructor.
            Get.DocumentManager.PerformUpdateViewPointsEvent();
        }
    }
}
