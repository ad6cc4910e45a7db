/*
 * Defines a translate tool for aperture geometry and two part tools, translate and rotate, built
 * on the shared part-tool base. Each disables dragging and supplies its own cursor. The part tools
 * also report their part kind and, on deactivation, hide the opening indication window before the
 * base deactivation runs. Both part tools can view the base's current transform geometry as their
 * own geometry type.
 */
using System;
using System.Windows.Forms;
using Priteza.Geom3D.Objects3d;
using EditorTools;
using Priteza.Framework;

namespace ApertureTools
{
    internal partial class TranslateTool : ApertureManipulationTool<TranslatableGeometry>
    {
        /// <summary>
        /// Passes the translate cursor name to the aperture manipulation base.
        /// </summary>
        public TranslateTool(ToolManager2 view)
            : base(view, "Hand_Translate.cur")
        {
        }

        protected override bool CanDrag
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the absolute angle rounded to a whole number, e.g. -7.4 gives 7.
        /// </summary>
        double GetAnglef(double angle)
        {
            var result = Math.Abs(angle);
            result = Math.Round(result, 0);
            return result;
        }
    }

    internal class TranslatePartTool : TransformPartTool
    {
        readonly Cursor m_cursor;

        public TranslatePartTool(ToolManager2 view)
            : base(view)
        {
            // The cursor is looked up once from the skin manager and reused for every ToolCursor
            // read.
            m_cursor = Get.SkinManager.GetCursorById("Hand_Translate_1.cur");
        }

        public override Cursor ToolCursor
        {
            get { return m_cursor; }
        }

        protected override PartKind PartKindValue
        {
            get { return PartKind.Translation; }
        }

        protected override bool CanDrag
        {
            get { return false; }
        }

        double GetAnglef(double angle)
        {
            var result = Math.Abs(angle);
            result = Math.Round(result, 0);
            return result;
        }

        /// <summary>
        /// The finally block makes the base deactivation run even if checking or hiding the window
        /// throws.
        /// </summary>
        public override void OnDeactivated()
        {
            try
            {
                if (openingWindow.IsVisible)
                {
                    openingWindow.Hide();

                }
            }
            finally
            {
                base.OnDeactivated();
            }
        }

        /// <summary>
        /// Yields null when there is no transform geometry or when it is not a
        /// TranslatalbeRoomObjectGeometry.
        /// </summary>
        TranslatalbeRoomObjectGeometry GetRotatableRoomObjectGeometry()
        {
            if (transformGeometry == null)
            {
                return null;
            }
            return transformGeometry as TranslatalbeRoomObjectGeometry;
        }
    }

    internal class RotatePartTool : TransformPartTool
    {
        readonly Cursor m_cursor;

        public RotatePartTool(ToolManager2 view)
            : base(view)
        {
            m_cursor = Get.SkinManager.GetCursorById("Hand_Rotate_1.cur");
        }

        public override Cursor ToolCursor
        {
            get {
                return m_cursor;
            }
        }

        protected override PartKind PartKindValue
        {
            get { return PartKind.Rotation; }
        }

        protected override bool CanDrag
        {
            get { return false; }
        }

        /// <summary>
        /// Converts radians to whole degrees and keeps the sign, e.g. -π/4 gives -45 and π/2 gives
        /// 90.
        /// </summary>
        double GetAngleInDegrees(double angle)
        {
            var result = angle * 180.0 / Math.PI;
            result = Math.Round(result, 0);
            return result;
        }

        /// <summary>
        /// Same order as the translate part tool: hide the indication window if it is shown, then
        /// always call the base.
        /// </summary>
        public override void OnDeactivated()
        {
            try
            {
                if (openingWindow.IsVisible)
                {
                    openingWindow.Hide();
                }
            }
            finally
            {
                base.OnDeactivated();
            }
        }

        /// <summary>
        /// Yields null when there is no transform geometry or when it is not rotatable room-object
        /// geometry.
        /// </summary>
        RotatableRoomObjectGeometry GetRotatableRoomObjectGeometry()
        {
            if (transformGeometry == null)
            {
                return null;
            }
            return transformGeometry as RotatableRoomObjectGeometry;
        }
    }
}
