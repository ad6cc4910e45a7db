/*
 * Abstract aperture that builds its own 3D model. ConstructGeometry clears the elements, builds a
 * box frame, stores it as Object3D and as the frame element, then rebuilds the transformable parts
 * through the subclass's BuildMovableParts. Subclasses call AddLeaf there to add glazed sashes or
 * solid leaves, each registered as a RotatableGeometry about a vertical hinge. Solid leaves can
 * carry a handle loaded through the static ObjectsLoader, which is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public abstract class StandardAperture : Aperture, ISupportTransformableParts
    {
        protected StandardAperture(ApertureTypes type, double width, double height) : base(type, width, height, false)
        {
            // Default frame width, used for jambs, head and sill and halved for sash bars.
            FrameWidth = 60;
            TransformableParts = new List<TransformableGeometry>();
        }

        public static I3DObjectsLoader ObjectsLoader { get; set; }

        public double FrameWidth { get; set; }

        public string HandleFileName { get; set; }

        public List<TransformableGeometry> TransformableParts { get; private set; }

        public override void ConstructGeometry()
        {
            base.ConstructGeometry();
            // Clearing first keeps repeated construction from stacking elements.
            Elements.Clear();
            Object3DGroup frame = BuildFrame();
            Object3D = frame;
            AddFrameElement(frame);
            UpdateTransformableParts();
        }

        public void UpdateTransformableParts()
        {
            // Cleared before rebuilding so the parts match the current dimensions.
            TransformableParts.Clear();
            BuildMovableParts();
        }

        protected virtual void AddFrameElement(Object3D frame)
        {
            Elements.Add(new ApertureElement(ElementType.WindowFrame, frame));
        }

        protected abstract void BuildMovableParts();

        protected double FrameY
        {
            // The frame and leaves are centred at half the aperture depth.
            get { return Depth / 2; }
        }

        private Object3DGroup BuildFrame()
        {
            Material material = FrameMaterial();
            // The frame spans Thickness centred on FrameY; e.g. w 1000, h 1200 and f 60 give jambs
            // at x 0–60 and 940–1000 and a head at z 1140–1200 between them.
            double w = Width, h = Height, f = FrameWidth, y0 = FrameY - Thickness / 2, y1 = FrameY + Thickness / 2;
            Object3DGroup frame = new Object3DGroup { Name = "Frame" };
            frame.Children.Add(BuildBox(material, 0, y0, 0, f, y1, h));
            frame.Children.Add(BuildBox(material, w - f, y0, 0, w, y1, h));
            frame.Children.Add(BuildBox(material, f, y0, h - f, w - f, y1, h));
            // Door, DoubleDoor and UpAndOver openings get no sill, so the frame bottom is open.
            if (OpeningType != OpeningType.Door && OpeningType != OpeningType.DoubleDoor && OpeningType != OpeningType.UpAndOver)
            {
                frame.Children.Add(BuildBox(material, f, y0, 0, w - f, y1, f));
            }
            return frame;
        }

        protected void AddLeaf(double x0, double x1, double z0, double z1, double hingeX, bool glazed, double maxAngle)
        {
            // Leaves are a fixed 40 deep around FrameY, regardless of Thickness.
            double y0 = FrameY - 20, y1 = FrameY + 20;
            Object3DGroup leaf = new Object3DGroup { Name = glazed ? "Sash" : "Leaf" };
            if (glazed)
            {
                // Sash bars are half the frame width; the glass pane inside them is 6 deep.
                double f = FrameWidth / 2;
                Material material = FrameMaterial();
                leaf.Children.Add(BuildBox(material, x0, y0, z0, x0 + f, y1, z1));
                leaf.Children.Add(BuildBox(material, x1 - f, y0, z0, x1, y1, z1));
                leaf.Children.Add(BuildBox(material, x0 + f, y0, z0, x1 - f, y1, z0 + f));
                leaf.Children.Add(BuildBox(material, x0 + f, y0, z1 - f, x1 - f, y1, z1));
                Material glass = new Material(Color.LightBlue) { Transparency = 0.7f, Reflectivity = 0.3f };
                leaf.Children.Add(BuildBox(glass, x0 + f, FrameY - 3, z0 + f, x1 - f, FrameY + 3, z1 - f));
            }
            else
            {
                leaf.Children.Add(BuildBox(new Material(Color.BurlyWood), x0, y0, z0, x1, y1, z1));
                Object3D handle = LoadHandle();
                if (handle != null)
                {
                    // Puts the handle 80 in from the edge away from the hinge, on the front face
                    // at fixed height 1050; e.g. hinge 0 and leaf 0–900 give x 820.
                    double handleX = Math.Abs(hingeX - x0) < Math.Abs(hingeX - x1) ? x1 - 80 : x0 + 80;
                    handle.Transform = Matrix4D.BuildTranslation(handleX, y1, 1050);
                    leaf.Children.Add(handle);
                }
            }
            // The axis sign depends on which half the hinge is in: the left half gives +Z, the
            // right half gives −Z.
            Vector3D axis = hingeX <= (x0 + x1) / 2 ? Vector3D.OrtZ : -Vector3D.OrtZ;
            TransformableParts.Add(new RotatableGeometry(this, leaf, new Point3D(hingeX, FrameY, 0), axis, maxAngle));
        }

        private Object3D LoadHandle()
        {
            if (ObjectsLoader == null || string.IsNullOrEmpty(HandleFileName))
            {
                return null;
            }
            // Window and door handles come from separate loader methods, and the clone gives each
            // leaf its own instance.
            Object3D handle = this is WindowAperture ? ObjectsLoader.LoadWindowHandle(HandleFileName) : ObjectsLoader.LoadDoorHandle(HandleFileName);
            return handle?.Clone();
        }
    }
}
