using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect
{
    /// <summary>
    /// A furnishing of the room (sanitary object, cabinet, lamp ...): its model (Object3D, in its own coordinates with
    /// the box 0..Width x 0..Thickness x 0..Height) or, without one, a plain box; its catalogue data and its light.
    /// </summary>
    [Serializable]
    public class RoomObject : RoomElement
    {
        private Object3D object3D;

        public RoomObject()
        {
            TransformableParts = new List<TransformableGeometry>();
            Sockets = new List<Socket>();
        }

        /// <summary>A box-shaped object.</summary>
        public RoomObject(double width, double thickness, double height) : this()
        {
            Width = width;
            Thickness = thickness;
            Height = height;
        }

        /// <summary>An object with the model; the model is moved so that its box starts at the origin.</summary>
        public RoomObject(Object3D model) : this()
        {
            SetModel(model);
        }

        /// <summary>The model in the object's own coordinates (a box when the object has no model).</summary>
        public Object3D Object3D
        {
            get { return object3D ?? BuildBoxModel(); }
            set { object3D = value; }
        }

        /// <summary>The parts of the model that do not move (the movable ones are TransformableParts).</summary>
        public Object3D StaticGeometry
        {
            get { return Object3D; }
        }

        /// <summary>The movable parts (doors, drawers ...) of the model.</summary>
        public List<TransformableGeometry> TransformableParts { get; private set; }

        public ISanitary SanitaryObject { get; set; }

        /// <summary>The light the object gives (a lamp); null when it gives none.</summary>
        public ObjectLight ObjectLight { get; set; }

        /// <summary>The object got materials of its own (not shared with its catalogue model).</summary>
        public bool HasUniqueMaterial { get; set; }

        /// <summary>What the object plugs into a socket of another object with (null: it is not plugged).</summary>
        public Pin Pin { get; set; }

        /// <summary>Where other objects can be plugged into this one.</summary>
        public List<Socket> Sockets { get; private set; }

        /// <summary>The turns and mirrorings applied to the model since it was taken from the catalogue.</summary>
        public List<RotateFlipStep> RotateFlipSteps { get; private set; }

        public override double GetDefaultMountingHeight()
        {
            double height = base.GetDefaultMountingHeight();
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
        /// The light of the document that this object gives: its RoomObjectLight, or a light (a spot) mounted on it;
        /// null when it has none.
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

        /// <summary>The sum of the turns (radians) applied about <paramref name="axis"/>.</summary>
        public double GetRotateAngle(Vector3D axis)
        {
            double result = 0;
            if (RotateFlipSteps == null)
            {
                return result;
            }
            foreach (RotateFlipStep step in RotateFlipSteps)
            {
                if (step.StepType == RotateFlipStepType.Rotate && step.Vector == axis)
                {
                    result += step.Angle;
                }
            }
            return result;
        }

        /// <summary>Turns and mirrors the model by the steps; the box of the model starts at the origin again.</summary>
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

        /// <summary>All movable parts, the parts mounted on others included.</summary>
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

        /// <summary>Takes the model (moved so that its box starts at the origin) and its size.</summary>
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
            BoundingBox box = new BoundingBox(Math.Max(Width, 1), Math.Max(Thickness, 1), Math.Max(Height, 1));
            return new MaterialObejct3D(new Material(Color.WhiteSmoke), GeometryBuilder.BuildBox(box, true, false));
        }
    }
}
