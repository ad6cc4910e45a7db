/*
 * Provides the shared base for transform tools over room objects. It holds the rotation gizmo, the
 * placement state, the pick point and pick plane, the rotation angle and a lazily created undo
 * store. The constructor marks both pick points as unset with NaN, and ResetState clears the gizmo
 * modes, the matrix and the angles between uses. Attach hooks the owner's transformation-mode
 * event, which only flags that connections need refreshing. Commit applies the pending update when
 * a connector exists and then returns to the select tool.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using WPFControls.Utils.Debugging;
using EditorTools;
using DistanceDimensions;
using Snapping;

using Colors = System.Drawing.Color;
using Point3D = Priteza.Geom3D.Point3D;
using Vector3D = Priteza.Geom3D.Vector3D;
using Plane = Priteza.Geom3D.Plane;


namespace ApertureTools
{
    internal abstract partial class RotateToolBase<T> : LightObjectTool<T> where T : RoomObjectBase
    {

        /// <summary>
        /// CreatePickCircles makes one circle per radius, five in all, drawn concentrically from 5
        /// to 170.
        /// </summary>
        private static readonly float[] PickCircleRadii = { 5f, 30f, 70f, 120f, 170f };

        /// <summary>
        /// Lazy loads the cursor from the skin on first use rather than at construction.
        /// </summary>
        private readonly Lazy<Cursor> _cursor = new Lazy<Cursor>(() => Get.SkinManager.GetCursorById("Hand_Rotate_1.cur"));

        private Point3D InitialGlobalCenterPoint { get; set; }

        private Point3D InitialPickedRotationPoint { get; set; }


        private readonly Lazy<Cursor> _cursorAdd = new Lazy<Cursor>(() => Get.SkinManager.GetCursorById("Hand_Rotate_2.cur"));

        protected readonly TransformLightObjectInteractiveHandler RotationGizmo = new TransformLightObjectInteractiveHandler();

        private readonly TransformLightObjectPlacementState _transformState = new TransformLightObjectPlacementState();

        /// <summary>
        /// ActiveHandle starts as DrawFlags.Default in the constructor.
        /// </summary>
        protected DrawFlags ActiveHandle;

        private bool _shouldRefreshConnections;



        /// <summary>
        /// This field is created on first access through UndoRedoManager.
        /// </summary>
        private EmptyUndoRedoSupport undoRedoLightObj;


        private readonly List<Type> _listenTypes = new List<Type>() { typeof(FurnitureObjectPresenter) };

        private TransformToolDebugProvider _debugProvider;

        private bool _delayedCreationMode;
        private readonly CustomGuiElement _pickPointGUI = new CustomGuiElement("TransformLightObjectTool::m_pickPointGUI");

        private Point3D _pickPointLocation;

        private Point3D _pickPointLocalRotationXY;

        private Plane _pickPlane;

        protected double RotationAngleZ { get; set; }



        protected RotateToolBase(ToolManager2 manager) : base(manager)
        {
            // NaN marks that no pick point or local rotation point has been taken yet.
            _pickPointLocation = Point3D.NaN;
            _pickPointLocalRotationXY = Point3D.NaN;
            ActiveHandle = DrawFlags.Default;
        }


        /// <summary>
        /// Rotation defaults to the connector's local Z axis. Subclasses can override this.
        /// </summary>
        protected virtual Vector3D RotationAxis
        {
            get { return LightObject.Connector.OrtZ; }
        }

        public override bool HandlesDeleteKeyItself
        {
            get { return false; }
        }

        public override Stage ToolCategory
        {
            get { return Stage.Transform; }
        }

        public override bool AbleToUndoRedo
        {
            get { return true; }
        }

        public override IUndoRedoSupportable UndoRedoManager
        {
            get
            {
                // The store is created once and then reused. It stays null only if AbleToUndoRedo
                // returns false.
                if (undoRedoLightObj == null && AbleToUndoRedo)
                {
                    undoRedoLightObj = new EmptyUndoRedoSupport();
                }
                return undoRedoLightObj;
            }
        }

        protected override void ResetState()
        {
            base.ResetState();
            RotationGizmo.Modes = TransformModes.None;
            // The transformation matrix and both Z angles are cleared so that the next use starts
            // without rotation.
            TransformationMatrix = null;
            RotationAngleZ = 0d;
            TempAngleZ = 0d;
            if (RotationGizmo != null)
            {
                RotationGizmo.HideRotationArc = false;
                RotationGizmo.HideArrows = false;
            }
        }

        private bool IsRotationMode
        {
            get { return Get.UIManager.StandardToolBar3D.TransformationMode == ToolBarTransformationModes.Rotate; }
        }

        protected override void OnRefresh()
        {
            RefreshGui();
            UpdateRotationGui();
        }

        protected override void OnObjectChanged(FillingBoxDimension dimension)
        {
            dimension.FillingBoxColor = ColorSchema.TransformObjectIn3DSemitransparentColor;
            dimension.VisibleCornerLinesColor = ColorSchema.TransformObjectIn3DColor;
            dimension.InvisibleCornerLinesColor = ColorSchema.TransformObjectIn3DSemitransparentColor;
        }

        /// <summary>
        /// The update runs only when the wrapped object has a connector. The switch to the select
        /// tool happens in both cases.
        /// </summary>
        public override void Commit()
        {
            if (LightObject.Connector != null)
            {
                OnUpdateTool();
            }
            Get.UIManager.SetCurrentToolType(ToolTypes.Select);
        }

        protected virtual Tuple<Vector3D, Vector3D, Vector3D> GetGlobalAxes()
        {
            var connector = LightObject.Connector;
            // With no parent, a newly constructed Matrix4D is used in place of the parent's global
            // matrix.
            Matrix4D matrix = connector.Parent == null ? new Matrix4D() : connector.Parent.GlobalMatrix;
            Vector3D axisX = matrix.Transform(connector.OrtX);
            axisX.Normalize();
            // Each local ort is carried through the matrix and normalized. Y is also negated, so
            // the returned Y axis points opposite to the transformed OrtY.
            Vector3D axisY = matrix.Transform(connector.OrtY) * -1d;
            axisY.Normalize();
            Vector3D axisZ = matrix.Transform(connector.OrtZ);
            axisZ.Normalize();
            return new Tuple<Vector3D, Vector3D, Vector3D>(axisX, axisY, axisZ);
        }

        public override void Attach()
        {
            AttachDebugProvider();
            // Removing the handler before adding it means repeated Attach calls leave a single
            // subscription.
            Owner.TransformationModeChanged -= OnTransformationModeChanged;
            Owner.TransformationModeChanged += OnTransformationModeChanged;
            base.Attach();
        }

        protected override void OnEnter()
        {
            base.OnEnter();
        }

        protected override void OnLeave()
        {
            base.OnLeave();
        }

        private void OnTransformationModeChanged(object sender, EventArgs e)
        {
            // This only sets a flag. The refresh itself is not performed here.
            _shouldRefreshConnections = true;
        }

        private List<ColoredCircle3DPrimitive> CreatePickCircles(Point3D center, Plane plane, Colors color)
        {
            var circles = new List<ColoredCircle3DPrimitive>();
            foreach (var radius in PickCircleRadii)
            {
                // Each circle shares the given center and the plane normal and is drawn with 64
                // segments.
                var circle = new ColoredCircle3DPrimitive
                {
                    Center = center,
                    Color = color,
                    Normal = plane.Normal,
                    Radius = radius,
                    NumberSegments = 64
                };
                // The ZOrder, association, pickability and enabled state are set through the
                // GuiPrimitive view of the circle.
                GuiPrimitive primitive = circle;
                primitive.ZOrder = 0.25f;
                circle.IsVisibleBehindObjectsInSpace = true;
                primitive.AssociatedObject = _pickPointGUI;
                // The circles stay visible behind objects but cannot be picked. Each is tied to
                // the pick-point GUI element.
                primitive.IsPickable = false;
                primitive.IsEnabled = true;
                circles.Add(circle);
            }
            return circles;
        }
    }
}
