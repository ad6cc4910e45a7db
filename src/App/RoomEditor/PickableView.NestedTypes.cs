/*
 * Nested helpers for the pickable 3D view: hit-test checks against wall nodes and surfaces, a
 * highlighter for the picked object, and small value types for highlight entries and states, pick
 * filters, a native message layout and a task matcher. PickHighlighter owns one GUI element, which
 * it registers with the owning view when it is built. Each highlight pass empties that element,
 * refills it from RoomHighlighter builders, then has the view refresh the element and redraw. What
 * gets highlighted follows a fixed priority (room object, mural, region, aperture), and each kind
 * is gated by the UI manager's current work mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using App.Materials;
using Rendering;
using Priteza;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Decorations;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect.Decorations;
using Priteza.Datamodel.Architect.Texture;
using Priteza.Framework;
using Priteza.Framework.TouchInput;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using Priteza.Presentation3d;
using Priteza.Presentation3d.ChangeTypes;
using Priteza.Utility.Exceptions;
using Priteza.Wrapper3D.ViewpointsAnimation;
using Priteza3D.Exporter;
using Region = Priteza.Datamodel.Regions.Region;

namespace App.RoomEditor
{
    /// <summary>
    /// Класс управляющего элемента с возможностью трёхмерного просмотра геометрии.
    /// </summary>
    public partial class PickableView : UserControl, Priteza.Framework.ModuleCommunications.IObservable, Priteza.Framework.UI.IPickableProvider, Priteza.Framework.UI.IView
    {
        public sealed partial class HitTester
        {
            /// <summary>
            /// Returns true as soon as any occlusion ratio of the node at index is strictly above
            /// 0.5. A null array or an index at or past the end gives false.
            /// </summary>
            private bool HasHighWeight(WallNode[] nodes, int index)
            {
                if (nodes == null)
                {
                    return false;
                }

                if (index >= nodes.Length)
                {
                    return false;
                }

                // Example: ratios {0.2, 0.5} give false because 0.5 is not above the threshold,
                // while {0.2, 0.51} give true.
                foreach (double ratio in nodes[index].OcclusionRatios)
                {
                    if (ratio > 0.5)
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// The plane is taken at the top-centre of bounds (CenterX, MaxY). Only a strictly
            /// positive signed value counts as the front side, so a point lying on the plane is not
            /// in front.
            /// </summary>
            private bool IsPointOnFrontSide(Surface surface, Rectangle2D bounds, Point3D point)
            {
                var topCenter = new Point2D(bounds.CenterX, bounds.MaxY);
                return Plane.DotPoint(surface.GetPlaneAt(topCenter), point) > 0d;
            }

            private bool IsPointFacingWall(Wall wall, Surface surface, Rectangle2D bounds, Point3D point)
            {
                // Points below the wall's height are rejected at once. Only points at or above it
                // go on to the direction test.
                if (wall.Height > point.Z)
                {
                    return false;
                }

                var topCenter = new Point2D(bounds.CenterX, bounds.MaxY);
                var ortY = surface.GetPlaneAt(topCenter).OrtY;
                var surfacePoint = surface.TransformTo3D(topCenter);
                // Direction from the surface's top-centre 3D point to the given point. It is
                // normalized so that its product with OrtY depends only on angle, not distance.
                var direction = point - surfacePoint;
                direction.Normalize();

                // The absolute value lets both senses of OrtY pass. If OrtY is unit length, the
                // 0.8 threshold accepts directions within about 37 degrees of it: straight along
                // OrtY gives 1 and true, perpendicular gives 0 and false.
                return Math.Abs(ortY * direction) > 0.8;
            }

            public delegate void ChildrenHandler(IEnumerable<AbstractChild> abstractChildren);
        }

        /// <summary>
        /// Помощник подсвечивания выбранных объектов.
        /// </summary>
        private sealed class PickHighlighter
        {
            /// <summary>
            /// Рендер-управлятор.
            /// </summary>
            private readonly PickableView Owner;

            /// <summary>
            /// GUI-элемент, в котором содержатся примитивы отображающие выбранные объекты.
            /// </summary>
            private Priteza.Geom3D.Gui.CustomGuiElement pickedElement;

            /// <summary>
            /// The owner must be stored before Initialize, because Initialize registers the GUI
            /// element with it.
            /// </summary>
            public PickHighlighter(PickableView parentView)
            {
                Owner = parentView;

                Initialize();
            }

            /// <summary>
            /// Создание GUI-элемента.
            /// </summary>
            private void Initialize()
            {
                pickedElement = new Priteza.Geom3D.Gui.CustomGuiElement("HighlightPickedObjectsHelper::m_pickedObjectsGuiElement");
                // The element has to be registered with the owner before any RefreshGuiElement
                // call made later by the highlight methods.
                Owner.AddGuiElement(pickedElement);

                // Добавляем элемент в рендер-управлятор.
                Owner.DrawScene();
            }

            /// <summary>
            /// Метод сброса подсвечивания выбранных объектов.
            /// Удаляет все видимые графические примитивы подсвечивания объектов из рендер-управлятора.
            /// Вызывается при перепикивании (т.е. пикивании другого объекта, что фактически приводит
            /// к сбросу выбора предыдущего объекта) и при прекращении выбора объектов.
            /// </summary>
            public void ClearHighlight()
            {
                // The view is refreshed, redrawn and invalidated unconditionally, even if the
                // element was already empty.
                pickedElement.RemoveAllPrimitives();

                Owner.RefreshGuiElement(pickedElement);
                Owner.DrawScene();
                Owner.Invalidate();
            }

            /// <summary>
            /// Метод подсветки выбранного объекта.
            /// Удаляет все видимые графические примитивы подсвечивания объектов из рендер-управлятора,
            /// и затем создает новые.
            /// </summary>
            public void HighlightPicked()
            {
                // The element is emptied before any check. If no branch below matches, the old
                // primitives are gone, but somethingChanged stays false, so no refresh is
                // requested.
                pickedElement.RemoveAllPrimitives();

                // Будем вызывать функцию обновления только если что-то меняем.
                var somethingChanged = false;

                // try/finally lets each branch return early while the refresh in finally still
                // runs exactly once.
                try
                {
                    // Выделение комнатных объектов, когда мы находимся в одном из режимов правки комнаты.
                    var roomObject = Owner.currentPick?.PickObject as RoomObject;
                    // The order of these blocks is the priority. A picked room object that passes
                    // the mode check wins even if a mural is also selected.
                    if (roomObject != null
                        && CanHighlightPicked())
                    {
                        // The flag is set before building primitives, so if a builder throws, the
                        // finally block still refreshes with whatever was added.
                        somethingChanged = true;

                        HighlightRoomObject(roomObject);
                        return;
                    }

                    // Выделение муралов.
                    var mural = Owner.getSelectedMural();
                    // The mural comes from the owner's selection, not from currentPick, so it can
                    // be highlighted while the pick is something else.
                    if (mural != null
                        && CanHighlightMural())
                    {
                        somethingChanged = true;

                        HighlightMural(mural);
                        return;
                    }

                    // Выделение окантовок.
                    var region = SceneLookup.GetRegionOf(Owner.currentPick?.PickObject);
                    // Regions are highlighted only in EDIT_ROOM_MURAL_EDGES mode.
                    if (region != null
                        && IsRegionMode())
                    {
                        somethingChanged = true;

                        HighlightRegion(region);
                        return;
                    }

                    // Выделение отверстий.
                    var aperture = SceneLookup.GetApertureOf(Owner.currentPick?.PickObject);
                    // Apertures are gated only by not being in MURAL_APERTURE_PLACEMENT, not by
                    // IsHighlightableMode, so they can be highlighted in modes the other branches
                    // reject.
                    if (aperture != null
                        && CanHighlightAperture())
                    {
                        somethingChanged = true;

                        HighlightAperture(aperture);
                    }
                }
                finally
                {
                    // Only this path fires the global update. Unlike ClearHighlight, it does not
                    // invalidate the control.
                    if (somethingChanged)
                    {
                        Owner.RefreshGuiElement(pickedElement);
                        Owner.DrawScene();
                        Updator.FireUpdate();
                    }
                }
            }

            /// <summary>
            /// Разрешено ли подсвечивание в текущем режиме работы?
            /// </summary>
            private bool IsHighlightableMode()
            {
                // Ten modes allow room-object and mural highlighting. Any other mode returns
                // false.
                var workMode = Get.UIManager.WorkMode;

                return workMode == WorkModes.SELECT_WORK_MODE ||
                       workMode == WorkModes.MURAL_APERTURE_PLACEMENT ||
                       workMode == WorkModes.ROOM_OBJECT_MOVEMENT ||
                       workMode == WorkModes.EDIT_ROOM_MURAL_EDGES ||
                       workMode == WorkModes.ROOM_OBJECT_ROTATION ||
                       workMode == WorkModes.GROUP_MOVEMENT ||
                       workMode == WorkModes.GROUP_ROTATION ||
                       workMode == WorkModes.ROOM_OBJECT_SCALING ||
                       workMode == WorkModes.EDIT_ROOM_OBJECTS_WITH_GIZMOS ||
                       workMode == WorkModes.MURAL_MOVEMENT;
            }

            /// <summary>
            /// Подсвечивание комнатных объектов.
            /// </summary>
            private bool CanHighlightPicked()
            {
                var workMode = Get.UIManager.WorkMode;

                // Neither excluded mode is in the IsHighlightableMode list, so the result is the
                // same as that list check alone.
                return workMode != WorkModes.ROOM_OBJECT_PLACEMENT
                       && workMode != WorkModes.CONSTRUCT_ROOM
                       && IsHighlightableMode();
            }

            /// <summary>
            /// Подсвечивание комнатного объекта.
            /// </summary>
            private void HighlightRoomObject(RoomObject roomObject)
            {
                var drawObjects = RoomHighlighter.BuildRoomObjectHighlight(roomObject);
                AddPrimitives(drawObjects);
            }

            /// <summary>
            /// Подсвечивание муралов.
            /// </summary>
            private bool CanHighlightMural()
            {
                // CONSTRUCT_ROOM is not in the IsHighlightableMode list either, so this equals
                // that list check.
                return Get.UIManager.WorkMode != WorkModes.CONSTRUCT_ROOM && IsHighlightableMode();
            }

            /// <summary>
            /// Подсвечивание мурала.
            /// </summary>
            private void HighlightMural(Mural mural)
            {
                var primitives = RoomHighlighter.BuildMuralPrimitives(mural);
                AddPrimitives(primitives);
            }

            /// <summary>
            /// Подсвечивание окантовок.
            /// </summary>
            private bool IsRegionMode()
            {
                return Get.UIManager.WorkMode == WorkModes.EDIT_ROOM_MURAL_EDGES;
            }

            /// <summary>
            /// Подсвечивание окантовки.
            /// </summary>
            private void HighlightRegion(Region region)
            {
                var guiPrimitives = RoomHighlighter.BuildRegionHighlight(region);
                AddPrimitives(guiPrimitives);
            }

            /// <summary>
            /// Shows a region's highlight regardless of work mode and current pick. ClearHighlight
            /// already redraws the empty element, and the second refresh and redraw show the new
            /// primitives, followed by a global update.
            /// </summary>
            public void ShowRegionHighlight(Region region)
            {
                ClearHighlight();
                HighlightRegion(region);
                Owner.RefreshGuiElement(pickedElement);
                Owner.DrawScene();
                Owner.Invalidate();
                Updator.FireUpdate();
            }

            /// <summary>
            /// Подсвечивание отверстий.
            /// </summary>
            private bool CanHighlightAperture()
            {
                return Get.UIManager.WorkMode != WorkModes.MURAL_APERTURE_PLACEMENT;
            }

            /// <summary>
            /// Подсвечивание отверстия.
            /// </summary>
            private void HighlightAperture(Aperture aperture)
            {
                var guiPrimitives = RoomHighlighter.BuildApertureHighlight(aperture);
                AddPrimitives(guiPrimitives);
            }

            /// <summary>
            /// Добавление графических примитивов.
            /// </summary>
            private void AddPrimitives(List<GuiPrimitive> guiPrimitives)
            {
                // Primitives are appended in list order and stay in the element until the next
                // RemoveAllPrimitives.
                foreach (var primitive in guiPrimitives)
                {
                    pickedElement.AddPrimitive(primitive);
                }
            }
        }

        public delegate void LongTapHandler(ManipulationLongTapEventArgs args);

        private class HighlightEntry
        {
            /// <summary>
            /// Визуальный элемент.
            /// </summary>
            public GuiElement Element { get; }

            /// <summary>
            /// Режим элемента.
            /// </summary>
            public HighlightState State { get; private set; }

            /// <summary>
            /// The constructor is private and State is only assigned here, so every entry comes
            /// from one of the four factories and keeps its state for life.
            /// </summary>
            private HighlightEntry(GuiElement element, HighlightState state)
            {
                Element = element;
                State = state;
            }

            public static HighlightEntry CreateIdle(GuiElement element)
            {
                return new HighlightEntry(element, HighlightState.Idle);
            }

            public static HighlightEntry CreateSelected(GuiElement element)
            {
                return new HighlightEntry(element, HighlightState.Selected);
            }

            public static HighlightEntry CreateHover(GuiElement element)
            {
                return new HighlightEntry(element, HighlightState.Hover);
            }

            public static HighlightEntry CreateLocked(GuiElement element)
            {
                return new HighlightEntry(element, HighlightState.Locked);
            }
        }

        private sealed class TaskInfoMatcher
        {
            /// <summary>
            /// Set by the owner. Matching compares references only, so another AsyncTaskInfo
            /// instance with identical data does not match.
            /// </summary>
            public AsyncTaskInfo TaskInfo;

            internal bool IsSameTask(AsyncTaskInfo startAVIOperation)
            {
                // A null TaskInfo matches a null argument.
                return ReferenceEquals(startAVIOperation, TaskInfo);
            }
        }

        private enum HighlightMode
        {
            Default,
            Primary,
            Alternate,
        }

        private enum PickFilter
        {
            Any,
            Surfaces,
            Rooms,
            Apertures,
        }

        /// <summary>
        /// Field order follows the Win32 MSG layout: window handle, message id, wParam, lParam,
        /// time and cursor point. Structs default to sequential layout.
        /// </summary>
        private struct NativeMsg
        {

            public IntPtr Handle;

            public uint Message;

            public IntPtr WParam;

            public IntPtr LParam;

            public uint Time;

            public Point Point;
        }

        /// <summary>
        /// Explicit values 0 to 3. Idle is 0, so it is also the default value of the enum.
        /// </summary>
        private enum HighlightState
        {
            Idle = 0,
            Hover = 1,
            Selected = 2,
            Locked = 3
        }

    }
}
