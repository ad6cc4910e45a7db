/*
 * Tool that changes wall visibility on the current level with a left-button release: a click on a
 * wall hides it, and a click anywhere else makes every hidden wall visible again.
 */
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace PlaceTools
{
    internal sealed class ShowWallTool : ToolBase
    {
        public ShowWallTool(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override string InternalDescription
        {
            get { return "Show Wall Tool"; }
        }

        public override Cursor ToolCursor
        {
            get { return Cursors.Hand; }
        }

        protected override void OnMouseUp()
        {
            if (InputState == null || (InputState.MouseButtons & MouseButtons.Left) == 0 || Get.CurLevel == null)
                return;
            var wall = PickedConstruction() as Wall;
            if (wall != null)
            {
                // The picked wall is set hidden, not shown.
                SetHidden(wall, true);
            }
            else
            {
                // Clicking away from walls resets every hidden wall on the current level.
                foreach (Wall hidden in Get.CurLevel.Walls)
                {
                    if (hidden.Hidden)
                        SetHidden(hidden, false);
                }
            }
            // One update and redraw cover every wall changed by this click.
            ChangeManager.PerformUpdate();
            Redraw();
        }

        private void SetHidden(Wall wall, bool hidden)
        {
            wall.Hidden = hidden;
            ChangeManager.Invalidate(this, wall, ChangeAspect.Visible);
        }
    }
}
