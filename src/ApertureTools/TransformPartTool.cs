/*
 * Base for tools that translate or rotate a part of a room object. Subclasses name their part
 * kind. The base holds the geometry being transformed, an opening indication window and the last
 * pointer point, which Reset clears to NaN.
 */
using System.Windows.Forms;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;
using WPFControls.Controls;
using EditorTools;

namespace ApertureTools
{
    internal abstract partial class TransformPartTool : ToolBase
    {
        /// <summary>
        /// Geometry under transformation; subclasses read it as their own geometry type and must
        /// allow for null.
        /// </summary>
        protected TransformableGeometry transformGeometry;

        protected abstract PartKind PartKindValue { get; }

        public override string InternalDescription
        {
            get
            {
                return "TransformRoomObjectPartTool";
            }
        }

        /// <summary>
        /// Created with the tool; the part subclasses hide it when deactivated.
        /// </summary>
        protected readonly ObjectOpeningIndicationWindow openingWindow 
            = new ObjectOpeningIndicationWindow();

        /// <summary>
        /// NaN marks that no point has been recorded yet; it is read and written through LastPoint.
        /// </summary>
        private Point2D m_direction = Point2D.NaN;

        protected TransformPartTool(ToolManager2 view) : base(view)
        {
        }

        public override Cursor ToolCursor
        {
            get { return Cursors.SizeNS; }
        }

        protected Point2D LastPoint
        {
            get
            {
                return m_direction;
            }
            set
            {
                m_direction = value;
            }
        }

        /// <summary>
        /// Fixed value of 150 available to subclasses.
        /// </summary>
        protected static double DefaultDistance
        {
            get { return 150; }
        }

        public override void Reset()
        {
            LastPoint = Point2D.NaN;
            base.Reset();
        }

        /// <summary>
        /// Invalidates every descendant of the geometry depth-first with the given aspect; the
        /// geometry itself is not invalidated, and null ends the recursion. The foreach casts each
        /// child to TransformableRoomObjectGeometry.
        /// </summary>
        void HideRotatedChildren(TransformableRoomObjectGeometry geometry, ChangeAspect aspect)
        {
            if (geometry == null)
            {
                return;
            }

            foreach (TransformableRoomObjectGeometry child in geometry.Children)
            {
                ChangeManager.Invalidate(this, child, aspect);
                HideRotatedChildren(child, aspect);
            }
        }

        /// <summary>
        /// Values returned by PartKindValue to tell translation and rotation part tools apart.
        /// </summary>
        protected enum PartKind
        {
            Translation = 0,
            Rotation = 1
        }
    }
}
