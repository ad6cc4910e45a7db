/*
 * Models a placeable room element: a 3D model with optional movable parts, sockets, a pin, a
 * sanitary object, a light, and the rotate/flip steps applied so far. A model passed to the
 * constructor, or produced by SetRotateFlip, goes through SetModel. SetModel translates the model
 * and its parts so the bounding box starts at the origin, and takes Width, Thickness and Height
 * from the box size. With no stored model, the Object3D getter builds a plain box from those
 * sizes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class RoomObject : RoomElement
    {
        private Object3D object3D;

        public RoomObject()
        {
            TransformableParts = new List<TransformableGeometry>();
            Sockets = new List<Socket>();
        }

        public RoomObject(double width, double thickness, double height) : this()
        {
            Width = width;
            Thickness = thickness;
            Height = height;
        }

        public RoomObject(Object3D model) : this()
        {
            SetModel(model);
        }

        public Object3D Object3D
        {
            // Without a stored model, each read builds a fresh box, so edits to the returned
            // object are not kept. The setter stores a model as given, without SetModel's shift
            // and resizing.
            get { return object3D ?? BuildBoxModel(); }
            set { object3D = value; }
        }

        public Object3D StaticGeometry
        {
            get { return Object3D; }
        }

        public List<TransformableGeometry> TransformableParts { get; private set; }

        public ISanitary SanitaryObject { get; set; }

        public ObjectLight ObjectLight { get; set; }

        public bool HasUniqueMaterial { get; set; }

        public Pin Pin { get; set; }

        public List<Socket> Sockets { get; private set; }

        /// <summary>
        /// Null until the first SetRotateFlip call with at least one step; GetRotateAngle treats
        /// null as no rotation.
        /// </summary>
        public List<RotateFlipStep> RotateFlipSteps { get; private set; }

        public override double GetDefaultMountingHeight()
        {
            double height = base.GetDefaultMountingHeight();
            // A zero base height is replaced by the sanitary type's default, but only when a
            // sanitary object with a non-null type is set.
            if (height == 0 && SanitaryObject?.GetObjectType() != null)
            {
                return SanitaryObject.GetObjectType().DefaultMountingHeight;
            }
            return height;
        }

        public bool HasObjectLight()
        {
            return ObjectLight != null;
        }

        /// <summary>
        /// First asks RoomObjectLight for this object's light among the document's lights. Failing
        /// that, it returns the first light whose connector's parent is this object. It returns
        /// null when there is no document or no match.
        /// </summary>
        public Light GetRoomObjectLight()
        {
            var document = Document;
            if (document == null)
            {
                return null;
            }
            Light light = RoomObjectLight.GetRoomObjectLight(document.Lights, this);
            if (light != null)
            {
                return light;
            }
            foreach (Light candidate in document.Lights)
            {
                if (candidate.Connector != null && candidate.Connector.Parent == this)
                {
                    return candidate;
                }
            }
            return null;
        }

        // The sum of the turns (radians) applied about axis.
        public double GetRotateAngle(Vector3D axis)
        {
            double result = 0;
            if (RotateFlipSteps == null)
            {
                return result;
            }
            foreach (RotateFlipStep step in RotateFlipSteps)
            {
                // Only Rotate steps whose Vector equals axis under == count; flips are skipped.
                // For example, two π/2 turns about OrtZ plus a flip give π.
                if (step.StepType == RotateFlipStepType.Rotate && step.Vector == axis)
                {
                    result += step.Angle;
                }
            }
            return result;
        }

        /// <summary>
        /// Applies each step in order to the model and to each movable part's geometry, records the
        /// step, then passes the result through SetModel so the box starts at the origin again and
        /// the sizes follow the new extents. A null or empty list changes nothing.
        /// </summary>
        public void SetRotateFlip(List<RotateFlipStep> steps)
        {
            if (steps == null || steps.Count == 0)
            {
                return;
            }
            if (RotateFlipSteps == null)
            {
                RotateFlipSteps = new List<RotateFlipStep>();
            }
            // With no stored model this is the generated box, which SetModel then stores as the
            // model.
            Object3D model = Object3D;
            foreach (RotateFlipStep step in steps)
            {
                step.Apply(model);
                foreach (TransformableGeometry part in TransformableParts)
                {
                    if (part.Geometry != null)
                    {
                        step.Apply(part.Geometry);
                    }
                }
                RotateFlipSteps.Add(step);
            }
            SetModel(model);
        }

        public override BoundingBox GetBoundingBox()
        {
            return Object3D.CalculateBoundingBox(GlobalMatrix);
        }

        /// <summary>
        /// Flattens the movable parts and their nested children depth-first, each part once.
        /// </summary>
        public TransformableGeometryList GetTransformableGeometries()
        {
            TransformableGeometryList result = new TransformableGeometryList();
            foreach (TransformableGeometry part in TransformableParts)
            {
                AddWithChildren(result, part);
            }
            return result;
        }

        private static void AddWithChildren(TransformableGeometryList list, TransformableGeometry part)
        {
            // This check stops a part reached a second time, whether through two parents or a
            // cycle among children, from being added or walked again.
            if (list.Contains(part))
            {
                return;
            }
            list.Add(part);
            if (part is TransformableRoomObjectGeometry roomObjectPart)
            {
                foreach (TransformableRoomObjectGeometry child in roomObjectPart.Children)
                {
                    AddWithChildren(list, child);
                }
            }
        }

        /// <summary>
        /// For example, a model spanning x -300..300, y 0..500 and z 100..900 gets the translation
        /// (300, 0, -100) compiled in, and Width 600, Thickness 500, Height 800. The parts get the
        /// same translation so they stay aligned with the model. A null model or an empty box is
        /// stored, but the sizes are left as they were.
        /// </summary>
        private void SetModel(Object3D model)
        {
            object3D = model;
            if (model == null)
            {
                return;
            }
            BoundingBox bounds = model.CalculateBoundingBox();
            if (bounds.IsEmpty)
            {
                return;
            }
            Matrix4D shift = Matrix4D.BuildTranslation(-bounds.MinX, -bounds.MinY, -bounds.MinZ);
            model.CompileTransform(shift);
            foreach (TransformableGeometry part in TransformableParts)
            {
                part.Geometry?.CompileTransform(shift);
            }
            Width = bounds.SizeX;
            Thickness = bounds.SizeY;
            Height = bounds.SizeZ;
        }

        private Object3D BuildBoxModel()
        {
            // Each side is at least 1, so an object with a zero size still gets a box 1 wide on
            // that side.
            BoundingBox box = new BoundingBox(Math.Max(Width, 1), Math.Max(Thickness, 1), Math.Max(Height, 1));
            return new MaterialObejct3D(new Material(Color.WhiteSmoke), GeometryBuilder.BuildBox(box, true, false));
        }
    }
}
