using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.RoomEditor;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

namespace Priteza.Tests
{
    // A 3D view of 800 x 600 pixels with the mouse of a user's hand, at the pixels where the camera shows points of the
    // room.
    internal class ViewUnderHand : PickableView
    {
        public ViewUnderHand()
        {
            // Must match the 800 x 600 that PixelOf projects with, or computed pixels miss the
            // drawn points.
            Size = new Size(800, 600);
        }

        // Stands the camera where the viewpoint Center of the current room puts it.
        public static void LookFromRoomCentre()
        {
            var centre = new CenterViewpoint();
            centre.Recreate(Get.CurRoom);
            centre.Apply(Get.Camera);
        }

        public static Point PixelOf(Point3D point)
        {
            Point3D pixel = Get.Camera.Project(point, 800, 600);
            // Rounds to the nearest pixel, so a projection at 399.6, 299.4 gives 400, 299.
            return new Point((int)Math.Round(pixel.X), (int)Math.Round(pixel.Y));
        }

        public T Add<T>(T element) where T : RoomElement
        {
            Get.CurRoom.AddElement(element);
            ChangeManager.Invalidate(element, ChangeAspect.Structure);
            // Runs the update before returning, so the added element is processed before any pick.
            ChangeManager.PerformUpdate();
            return element;
        }

        public object PickAt(Point3D point)
        {
            Point p = PixelOf(point);
            return Pick(p.X, p.Y, true);
        }

        public void Press(MouseButtons button, int x, int y) => OnMouseDown(new MouseEventArgs(button, 1, x, y, 0));

        public void Drag(MouseButtons button, int x, int y) => OnMouseMove(new MouseEventArgs(button, 0, x, y, 0));

        public void Release(MouseButtons button, int x, int y) => OnMouseUp(new MouseEventArgs(button, 1, x, y, 0));

        public void PressKey(Keys key) => OnKeyDown(new KeyEventArgs(key));

        public void ClickAt(Point3D point)
        {
            Point p = PixelOf(point);
            Drag(MouseButtons.None, p.X, p.Y);
            Press(MouseButtons.Left, p.X, p.Y);
            Release(MouseButtons.Left, p.X, p.Y);
        }

        public void Drag(Point3D from, Point3D to)
        {
            Point start = PixelOf(from), middle = PixelOf(from + (to - from) * 0.5), end = PixelOf(to);
            Drag(MouseButtons.None, start.X, start.Y);
            Press(MouseButtons.Left, start.X, start.Y);
            // The drag passes through the halfway pixel, so the view gets more than one move with
            // the button held.
            Drag(MouseButtons.Left, middle.X, middle.Y);
            Drag(MouseButtons.Left, end.X, end.Y);
            Release(MouseButtons.Left, end.X, end.Y);
        }

        // Right-clicks at the point and prepares the context menu for that pick as its showing does (its Popup),
        // without showing it (a shown menu blocks under Mono; a hidden view makes the pick but does not show the menu);
        // returns the menu item of that name.
        public MenuItem RightClickAt(Point3D point, string itemName)
        {
            Point p = PixelOf(point);
            bool visible = Visible;
            // The press and release run while hidden; the earlier visibility is restored
            // afterwards.
            Visible = false;
            Press(MouseButtons.Right, p.X, p.Y);
            Release(MouseButtons.Right, p.X, p.Y);
            Visible = visible;
            var menu = (ContextMenu)typeof(PickableView).GetField("m_contextMenu3dProperties", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
            typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { EventArgs.Empty });
            Func<Menu, MenuItem[]> items = null;
            // The delegate is declared null first so the lambda can call itself; it lists every
            // item depth-first, each before its own subitems.
            items = m => m.MenuItems.Cast<MenuItem>().SelectMany(item => items(item).Prepend(item)).ToArray();
            // Single throws when no item, or more than one, has this name.
            return items(menu).Single(item => item.Name == itemName);
        }
    }
}
