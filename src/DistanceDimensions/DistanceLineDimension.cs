/*
 * Holds a linear distance dimension between two 3D points along a direction vector, with its
 * display settings and a GUI element that owns its drawing primitives. Every public constructor
 * chains to the six-argument one, which checks the inputs, stores them and builds the primitive
 * set once. Later assignments go through the property setters, which reject NaN coordinates or a
 * null font.
 */
using System;
using Priteza.Geom3D;
using V = Priteza.Geom3D.Gui;

using System.Drawing;

namespace DistanceDimensions {
    public partial class DistanceLineDimension : DimensionBase {
        private Point3D startPoint = Point3D.Zero;
        /// <summary>
        /// Assigning an equal point returns before the NaN check; a NaN point throws and leaves the
        /// stored point unchanged.
        /// </summary>
        public Point3D StartPoint { get { return startPoint; } set { if (value == startPoint) return; if (value.IsNaN()) throw new ArgumentOutOfRangeException("value"); startPoint = value; } }

        private Point3D endPoint = Point3D.Zero;
        public Point3D EndPoint { get { return endPoint; } set { if (value == endPoint) return; if (value.IsNaN()) throw new ArgumentOutOfRangeException("value"); endPoint = value; } }

        private Vector3D direction = Vector3D.OrtZ;
        /// <summary>
        /// Only NaN components are rejected here.
        /// </summary>
        public Vector3D Direction { get { return direction; } set { if (value == direction) return; if (Vector3D.IsNaN(value)) throw new ArgumentOutOfRangeException("value"); direction = value; } }

        private Font textFont = DimensionDefaults.DefaultFont;
        /// <summary>
        /// The null check keeps TextFont non-null at all times.
        /// </summary>
        public Font TextFont { get { return textFont; } set { if (value == null) throw new ArgumentNullException("value"); textFont = value; } }

        /// <summary>
        /// These five primitives are created only in the six-argument constructor and stay fixed
        /// for the object's lifetime, since they are readonly.
        /// </summary>
        private readonly V.BillboardPrimitive billboard;
        private readonly V.GeometryPrimitive firstGeometry;
        private readonly V.GeometryPrimitive secondGeometry;
        private readonly V.ColoredLines3DPrimitive firstLines;
        private readonly V.ColoredLines3DPrimitive secondLines;
        private readonly V.CustomGuiElement guiElement;
        /// <summary>
        /// Exposes the element that all five primitives were added to.
        /// </summary>
        public override Priteza.Geom3D.Gui.GuiElement GuiRoot { get { return guiElement; } }

        public bool ShowValue { get; set; }
        public bool IsEnabled { get; set; }
        public uint DashWidth { get; set; }
        public Color LinesColor { get; set; }
        public Color ExtensionLinesColor { get; set; }
        public Color ValueColor { get; set; }
        public bool IsVisibleBehindObjectsInSpace { get; set; }
        public Orientation2 ExtensionLinesSide { get; set; }
        public double StartPointExtensionLineLength { get; set; }
        public double EndPointExtensionLineLength { get; set; }

        /// <summary>
        /// Chains with both points and the direction at zero, black lines, a black value colour and
        /// ShowValue false.
        /// </summary>
        public DistanceLineDimension() : this(Point3D.Zero, Point3D.Zero, Vector3D.Zero, Color.Black) { }

        public DistanceLineDimension(Point3D p1, Point3D p2, Vector3D direction, Color linesColor) : this(p1, p2, direction, linesColor, false) { }

        public DistanceLineDimension(Point3D p1, Point3D p2, Vector3D direction, Color linesColor, bool showValue)
            : this(p1, p2, direction, linesColor, Color.Black, showValue) { }

        public DistanceLineDimension(Point3D p1, Point3D p2, Vector3D direction, Color linesColor, Color valueColor, bool showValue) {
            // Validation runs before any field is assigned, so invalid input throws before
            // anything is stored or built.
            if (p1.IsNaN() || p2.IsNaN() || Vector3D.IsNaN(direction)) throw new ArgumentOutOfRangeException();

            startPoint = p1;
            endPoint = p2;
            this.direction = direction;
            LinesColor = linesColor;
            ValueColor = valueColor;
            ShowValue = showValue;

            // Primitives are added in a fixed order: billboard, both geometry primitives, then
            // both line primitives.
            guiElement = new V.CustomGuiElement("DistanceLineDimension::m_guiElement");
            billboard = new V.BillboardPrimitive();
            guiElement.AddPrimitive(billboard);
            firstGeometry = new V.GeometryPrimitive();
            guiElement.AddPrimitive(firstGeometry);
            secondGeometry = new V.GeometryPrimitive();
            guiElement.AddPrimitive(secondGeometry);
            firstLines = new V.ColoredLines3DPrimitive();
            guiElement.AddPrimitive(firstLines);
            secondLines = new V.ColoredLines3DPrimitive();
            guiElement.AddPrimitive(secondLines);
        }
    }
}
