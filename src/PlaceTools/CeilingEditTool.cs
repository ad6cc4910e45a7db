/*
 * Drag tool that changes the current level's height with vertical mouse movement. OnMouseDown
 * records the start height and mouse Y, plus the walls that reached the ceiling. Each move
 * recomputes the height from the total drag and lowers or raises those walls so their tops stay at
 * the ceiling. OnMouseUp commits only when the height really changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;

namespace PlaceTools
{
    internal sealed class CeilingEditTool : ToolBase
    {
        /// <summary>
        /// Each pixel of vertical drag is 5 mm, and the ceiling never goes below 1000.
        /// </summary>
        private const double MillimetresPerPixel = 5, MinHeight = 1000;

        private Level level;
        private List<Wall> fullWalls;
        private double startHeight;
        private int startY;

        public CeilingEditTool(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override string InternalDescription
        {
            get { return "Ceiling Edit Tool"; }
        }

        public override Cursor ToolCursor
        {
            get { return Cursors.SizeNS; }
        }

        public override bool CanActivate()
        {
            return Get.CurLevel != null;
        }

        protected override void OnMouseDown()
        {
            level = Get.CurLevel;
            startHeight = level?.Height ?? 0;
            startY = MouseY;
            // the walls that reach the ceiling keep reaching it
            fullWalls = level?.Walls.Where(w => w.MountingHeight + w.Height >= startHeight - 0.5).ToList();
        }

        protected override void OnMouseMove()
        {
            if (level == null)
                return;
            // Moving up raises the ceiling. For example, start 2500 with the mouse 40 px higher
            // gives 2500 + 40 × 5 = 2700, and a drag that would give 800 is held at 1000.
            level.Height = Math.Max(MinHeight, startHeight + (startY - MouseY) * MillimetresPerPixel);
            foreach (Wall wall in fullWalls)
                wall.Height = level.Height - wall.MountingHeight;
            UpdateRooms(level);
        }

        protected override void OnMouseUp()
        {
            // Changes of 0.5 or less are not committed; clearing level ends the drag so later
            // moves do nothing.
            if (level != null && Math.Abs(level.Height - startHeight) > 0.5)
                Commit();
            level = null;
        }
    }
}
