/*
 * Drag tool that changes one clicked wall's height with vertical mouse movement. Each move updates
 * the wall's faces and flushes a geometry change, so the view follows the drag. Mouse up commits
 * only if the height changed by more than 0.5.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace PlaceTools
{
    internal sealed class WallSizeTool : ToolBase
    {
        /// <summary>
        /// 5 mm per pixel of drag, and walls never go below 100.
        /// </summary>
        private const double MillimetresPerPixel = 5, MinHeight = 100;

        private Wall wall;
        private double startHeight;
        private int startY;

        public WallSizeTool(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override string InternalDescription
        {
            get { return "Wall Size Tool"; }
        }

        public override Cursor ToolCursor
        {
            get { return Cursors.SizeNS; }
        }

        protected override void OnMouseDown()
        {
            wall = PickedConstruction() as Wall;
            if (wall == null)
                return;
            startHeight = wall.Height;
            startY = MouseY;
        }

        protected override void OnMouseMove()
        {
            if (wall == null)
                return;
            // For example, start 2500 with the mouse 100 px lower gives 2500 − 500 = 2000, and a
            // result under 100 is held at 100.
            wall.Height = Math.Max(MinHeight, startHeight + (startY - MouseY) * MillimetresPerPixel);
            // The faces are rebuilt and the change is flushed on every move, so the view keeps up
            // with the drag.
            wall.UpdateFaces();
            ChangeManager.Invalidate(this, wall, ChangeAspect.Geometry);
            ChangeManager.PerformUpdate();
        }

        protected override void OnMouseUp()
        {
            // Changes of 0.5 or less are not committed.
            if (wall != null && Math.Abs(wall.Height - startHeight) > 0.5)
                Commit();
            wall = null;
        }

        public override void Reset()
        {
            base.Reset();
            // Clears the wall so a reset during a drag ends it.
            wall = null;
        }
    }
}
