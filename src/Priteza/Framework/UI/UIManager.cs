/*
 * Holds the editor's UI state and announces changes through events. The state covers the work
 * mode, the current tool, the view mode, the fullscreen flag and several plain settings. The work
 * mode, view mode and fullscreen setters, and SetCurrentToolType, raise their event only when the
 * value really changes, so assigning the same value again is silent. A tool change also refreshes
 * the owned 3D toolbar after listeners have run. GetCurrentWorkModeCategory sorts work modes into
 * coarse groups. Light and place-tool events are not derived from stored state; they fire when
 * callers invoke the Notify methods.
 */
using System;
using Priteza.Framework.UI.Tools;

namespace Priteza.Framework.UI
{
    public class UIManager
    {
        /// <summary>
        /// Starts in SELECT_WORK_MODE, which no case of GetCurrentWorkModeCategory lists, so it
        /// falls into the General category.
        /// </summary>
        private WorkModes m_workMode = WorkModes.SELECT_WORK_MODE;
        private ToolTypes m_currentToolType = ToolTypes.None;
        private ViewModes m_viewMode = ViewModes.View3D;
        private bool m_fullscreenView;

        public event EventHandler WorkModeChanged;

        public event EventHandler CurrentToolTypeChanged;

        public event EventHandler ViewModeChanged;

        public event EventHandler FullscreenViewChanged;

        public event EventHandler LightObject3DModified;

        public event EventHandler PlaceTool3DStateChanged;

        public StandardToolBar3D StandardToolBar3D { get; } = new StandardToolBar3D();

        public WorkModes WorkMode
        {
            get { return m_workMode; }
            set
            {
                // Equal values return early, so WorkModeChanged fires only on a real change.
                if (m_workMode == value)
                    return;
                m_workMode = value;
                WorkModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Read-only here; it changes only through SetCurrentToolType, which raises
        /// CurrentToolTypeChanged and refreshes the toolbar.
        /// </summary>
        public ToolTypes CurrentToolType
        {
            get { return m_currentToolType; }
        }

        /// <summary>
        /// Changing this raises no event and leaves the current tool as it is; SetDefaultToolType
        /// is what applies it.
        /// </summary>
        public ToolTypes DefaultToolType { get; set; } = ToolTypes.Select;

        public ViewModes ViewMode
        {
            get { return m_viewMode; }
            set
            {
                if (m_viewMode == value)
                    return;
                m_viewMode = value;
                ViewModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public SidePanelWorkModes SidePanelWorkMode { get; set; } = SidePanelWorkModes.Catalog;

        /// <summary>
        /// Flag combination, so edge snapping and object snapping are both on by default.
        /// </summary>
        public SurfaceSnapMode SnapMode { get; set; } = SurfaceSnapMode.Edges | SurfaceSnapMode.Objects;

        public bool ConsultationMode { get; set; }

        public bool IsLiteMode { get; set; }

        public bool FullscreenView
        {
            get { return m_fullscreenView; }
            set
            {
                if (m_fullscreenView == value)
                    return;
                m_fullscreenView = value;
                FullscreenViewChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsPlaceTool3DActive { get; private set; }

        public bool PlaceTool3DUpdatesView { get; private set; }

        public void SwitchWorkMode(WorkModes workMode)
        {
            WorkMode = workMode;
        }

        public void SetCurrentToolType(ToolTypes toolType)
        {
            if (m_currentToolType == toolType)
                return;
            m_currentToolType = toolType;
            CurrentToolTypeChanged?.Invoke(this, EventArgs.Empty);
            // Runs after the event handlers, so the toolbar shows the new tool once listeners have
            // reacted.
            StandardToolBar3D.UpdateToolBar();
        }

        public void SetDefaultToolType()
        {
            SetCurrentToolType(DefaultToolType);
        }

        /// <summary>
        /// Maps each work mode to one of five groups. For example, Room and WallSill both give
        /// Tiling, while any mode not listed, such as the default SELECT_WORK_MODE, gives General.
        /// </summary>
        public WorkModeCategory GetCurrentWorkModeCategory()
        {
            switch (m_workMode)
            {
                case WorkModes.Sanitary:
                case WorkModes.FurnitureViewOnlyMode:
                    return WorkModeCategory.Sanitary;
                case WorkModes.Tiles3DView:
                case WorkModes.Room:
                case WorkModes.WallAperture:
                case WorkModes.WallSill:
                case WorkModes.WallSubaperture:
                case WorkModes.RoomCounterTop:
                    return WorkModeCategory.Tiling;
                case WorkModes.Light:
                case WorkModes.LIGHT_PLACEMENT:
                case WorkModes.SPOTLIGHT_PLACEMENT:
                    return WorkModeCategory.Lights;
                case WorkModes.FloorConstructor:
                case WorkModes.ConstructionConstructor:
                case WorkModes.FloorPlanGroupConstructor:
                case WorkModes.RegionConstructor:
                case WorkModes.FreeBorderRegionConstructor:
                case WorkModes.MirrorRegionConstructor:
                case WorkModes.ModuleSurfaceConstructor:
                case WorkModes.MuralConstructor:
                case WorkModes.PlumePipeConstructor:
                case WorkModes.RoomObjectConstructor:
                case WorkModes.CONSTRUCT_ROOM:
                    return WorkModeCategory.Construction;
                default:
                    return WorkModeCategory.General;
            }
        }

        public void NotifyLightObject3DModified(object sender)
        {
            // A null sender is replaced by this manager, so handlers always receive a non-null
            // sender.
            LightObject3DModified?.Invoke(sender ?? this, EventArgs.Empty);
        }

        // A placing tool of the 3D view starts (true) or ends (false); the second flag tells whether it updates the
        // view as it goes.
        public void NotifyPlaceTool3DStateChanged(bool isActive, bool updatesView)
        {
            // Both flags are stored before the event, so handlers read the new values. The event
            // fires on every call, even when neither flag changed.
            IsPlaceTool3DActive = isActive;
            PlaceTool3DUpdatesView = updatesView;
            PlaceTool3DStateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
