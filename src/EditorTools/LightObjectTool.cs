/*
 * Abstract generic base for tools that place or move a room object of type T. Subclasses supply
 * the setup, update, finish and object-changed hooks and may enable snapping, rotation and more
 * supported types. The base keeps the current object, locating and movement state, a dimension box
 * and distance lines for on-screen measures, and lazily loaded cursors. Deactivate unsubscribes
 * the toolbar events and calls ResetState, which may restore the original object's visibility and
 * drops the object. Commit and key handling run the base logic between LockUpdates and
 * UnlockUpdates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using static Priteza.Datamodel.Architect.Level;
using Priteza.Datamodel.Architect.RoomObjectComponents;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Places;
using Priteza.Datamodel.ProductInfo;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;

using PritezaMath;
using PritezaMath.Interface;

namespace EditorTools
{
    internal abstract partial class LightObjectTool<T> : PlaceTools.ToolBase, IPositionable where T : RoomObjectBase
    {
        /// <summary>
        /// The cursors are loaded from the skin manager on first use, not when the tool is created.
        /// </summary>
        private readonly Lazy<Cursor> placeCursor = new Lazy<Cursor>(() => Get.SkinManager.GetCursorById("PlaceRoomObject.cur"));

        protected readonly Lazy<Cursor> hoverCursor = new Lazy<Cursor>(() => Get.SkinManager.GetCursorById("Hand_Translate_1.cur"));

        protected readonly Lazy<Cursor> moveCursor = new Lazy<Cursor>(() => Get.SkinManager.GetCursorById("Hand_Translate_2.cur"));

        protected const string ObjectKey = "object";

        protected const string SnappingIssuesKey = "snappingIssues";

        protected AbstractConnector selectedConnector;

        private Options locateOptions = Options.WhenWallRestr;

        protected Point2D startPoint;

        protected Vector3D movementVector;

        private bool isLocating;

        private bool hasMoved;

        private bool isSnapped;

        private PlacementSettings owner;

        private readonly CustomGuiElement additionalGui = new CustomGuiElement("ChangeObjectLocatorTool::m_additionalGui");

        private readonly List<Type> supportedTypes = new List<Type>();

        protected Snapping.FaceConnectionMap faceConnectionMap = null;

        private readonly DistanceDimensions.FillingBoxDimension boxDimension = new DistanceDimensions.FillingBoxDimension(Color.FromArgb(200, 0, 133, 133), "geom");

        private readonly DistanceDimensions.DistanceLineDimension distanceLine1;

        private readonly DistanceDimensions.DistanceLineDimension distanceLine2;

        private readonly DistanceDimensions.DistanceLineDimension distanceLine3;

        private readonly DistanceDimensions.DistanceLineDimension distanceLine4;

        private readonly DistanceDimensions.DistanceLineDimension distanceLine5;

        private readonly Snapping.ConstructionFaceOverlay faceOverlay;

        protected abstract void OnSetupTool();

        protected abstract void OnUpdateTool();

        protected abstract void OnFinishTool();

        protected abstract void OnObjectChanged(DistanceDimensions.FillingBoxDimension dimension);

        public override string InternalDescription => "Base LightObject Tool";

        /// <summary>
        /// The object being placed or moved; ResetState sets it back to default.
        /// </summary>
        public T LightObject { get; protected set; }

        protected virtual Lazy<Cursor> CursorLazy => placeCursor;

        protected virtual bool IsEnabledByDefault => true;

        public ToolSettings GuiParams { get; set; }

        public PlacementSettings Owner
        {
            get => owner;
            private set => owner = value;
        }

        protected virtual List<Type> SupportedTypes => supportedTypes;

        protected Matrix4D TransformationMatrix { get; set; }

        protected double TempAngleZ { get; set; }

        protected bool IsVisibleOriginalObject { get; set; }

        private void OnLocateParamsWithViewUpdateChanged(object sender, EventArgs e)
        {
            OnViewUpdateModeChanged();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            if (isLocating)
            {
                isLocating = false;
            }

            Get.UIManager.StandardToolBar3D.LocateParamsChangeEvent           -= OnLocateParamsChanged;
            Get.UIManager.StandardToolBar3D.LocateParamsWithViewUpdateChanged -= OnLocateParamsWithViewUpdateChanged;
            ResetState();
        }

        /// <summary>
        /// Makes the original object visible again only when it is hidden and
        /// IsVisibleOriginalObject is set, and invalidates its visibility aspect. It then clears
        /// the face map, the selected connector, the object and the dimension box's association.
        /// </summary>
        protected virtual void ResetState()
        {
            if (LightObject != null && LightObject.OriginalObject != null && !LightObject.OriginalObject.Visible && IsVisibleOriginalObject)
            {
                LightObject.OriginalObject.Visible = true;
                ChangeManager.Invalidate(LightObject.OriginalObject, ChangeAspect.VisibilityOfObject);
            }

            faceConnectionMap        = null;
            selectedConnector = null;
            LightObject = default(T);
            boxDimension.AssociatedObject = null;
        }

        /// <summary>
        /// Defaults to false; subclasses override this to enable snapping.
        /// </summary>
        protected virtual bool CanSnap()
        {
            return false;
        }

        /// <summary>
        /// Defaults to false; subclasses override this to enable rotation.
        /// </summary>
        protected virtual bool CanRotate()
        {
            return false;
        }

        protected Kind MovingMode { get; set; } = Kind.F;

        protected virtual void OnConnectorChanged(AbstractConnector connector)
        {
        }

        /// <summary>
        /// The lock is released only when this call obtained it, so a lock held by an outer caller
        /// stays in place.
        /// </summary>
        public override void Commit()
        {
            var updateLocked = LockUpdates();
            try
            {
                base.Commit();
            }
            finally
            {
                if (updateLocked)
                {
                    UnlockUpdates();
                }
            }
        }

        /// <summary>
        /// OnPositionEdited runs inside the same lock as the base key handling; HandleKeyUp below
        /// follows the same pattern.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            var updateLocked = LockUpdates();
            try
            {
                base.OnKeyDown(e);
                OnPositionEdited();
            }
            finally
            {
                if (updateLocked)
                {
                    UnlockUpdates();
                }
            }
        }

        protected override void HandleKeyUp(KeyEventArgs e)
        {
            var updateLocked = LockUpdates();
            try
            {
                base.HandleKeyUp(e);
                OnPositionEdited();
            }
            finally
            {
                if (updateLocked)
                {
                    UnlockUpdates();
                }
            }
        }

        protected virtual void ResetMovement()
        {
            movementVector = Vector3D.Zero;
        }

        /// <summary>
        /// Returns point.Z + offset when that is not below 0 and the object's top stays within the
        /// current wall height, or when there is no current wall. If the top would rise above the
        /// wall, the object is placed 1 below the wall top: z 100, offset 50, height 80 and wall
        /// 200 give 119. Otherwise the unshifted point.Z is returned, for example when z + offset
        /// is below 0 but the top fits.
        /// </summary>
        protected virtual double CalculateElevation(Point3D point, double offset)
        {
            if (point.Z + offset >= 0.0 && (Get.CurWall == null || point.Z + offset + LightObject.Height <= Get.CurWall.Height))
            {
                return point.Z + offset;
            }

            if (point.Z + offset + LightObject.Height > Get.CurWall.Height)
            {
                return Get.CurWall.Height - 1.0 - LightObject.Height;
            }

            return point.Z;
        }

        /// <summary>
        /// Moves the XY part to the nearest point of the floor area when it lies outside that area.
        /// Z snaps to the ceiling mounting height when above the level height, and to the floor
        /// mounting height when below it. Both Z checks use the input point.
        /// </summary>
        private static void ClampToRoom(Room room, Point3D point, out Point3D result)
        {
            result = point;
            var area = room.Floor.Area;
            Point2D nearest = default(Point2D);
            if (!area.Contains(point.ToPointXY()))
            {
                ShapeTools.CalculateDistance(area, result.ToPointXY(), ref nearest);
                result.X = nearest.X;
                result.Y = nearest.Y;
            }

            if (point.Z > room.Level.Height)
            {
                result.Z = room.Ceil.MountingHeight;
            }

            if (point.Z < room.Floor.MountingHeight)
            {
                result.Z = room.Floor.MountingHeight;
            }
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRefresh()
        {
        }

        protected virtual void OnReset()
        {
        }

        protected virtual AbstractConnector GetConnector()
        {
            return LightObject.Connector;
        }

        /// <summary>
        /// False for socket and free-object connectors, for a NaN point and for a NaN connector
        /// length.
        /// </summary>
        protected virtual bool IsMeasurable(Point3D point)
        {
            return !(LightObject.Connector is SocketConnector) && !(LightObject.Connector is FreeObjectConnector) && !point.IsNaN() && !double.IsNaN(LightObject.Connector.Length);
        }

        /// <summary>
        /// Only forwards to the OnReset hook.
        /// </summary>
        protected void RefreshGui()
        {
            OnReset();
        }

        /// <summary>
        /// The owner reported for IPositionable is the placed object's original, so LightObject
        /// must be set when this is called.
        /// </summary>
        public AbstractChild GetOwner()
        {
            return LightObject.OriginalObject;
        }
    }
}
