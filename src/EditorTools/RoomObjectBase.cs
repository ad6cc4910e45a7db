/*
 * Abstract base for preview objects that stand in for a model object during placement. It keeps
 * the original object, a connector and a bounding box cached against the transform matrix it was
 * built for. Subclasses supply the geometry, dimensions, location type and mounting height, and
 * may override GetTransform, Rotate and Flip.
 */
using System.Collections.Generic;
using App.Materials;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace EditorTools
{
    public abstract partial class RoomObjectBase : AbstractChild
    {
        public AbstractChild OriginalObject { get; private set; }

        public AbstractConnector Connector { get; set; }

        protected BoundingBox boundingBox;

        private Priteza.Geom3D.Matrix4D boundingBoxMatrix;

        public BoundingBox BoundingBox
        {
            get { return GetCachedBoundingBox(); }
        }

        public abstract Object3D Geometry { get; }

        public abstract bool IsWallMounted { get; }

        public abstract double Width { get; }

        public abstract double Height { get; }

        public abstract double Thickness { get; }

        public abstract RoomElement.UserLocationTypes UserLocationType { get; set; }

        protected RoomObjectBase(AbstractChild original)
        {
            // OriginalObject is set once here and is read-only to subclasses.
            OriginalObject = original;
        }

        /// <summary>
        /// With no connector the identity transform is used.
        /// </summary>
        public virtual ITransform3D GetTransform()
        {
            return Connector != null ? Connector.Matrix : IdentityTransform.Instance;
        }

        public abstract double GetDefaultMountingHeight();

        public abstract Point2D GetUserLocationPoint(RoomElement.UserLocationTypes locationType);

        /// <summary>
        /// Rebuilds the box when there is no cache or the rotation part of the matrix differs. When
        /// only the translation differs, it shifts the cached box by the difference of row 3. For
        /// example, a cache built at translation (100, 0, 0) read at (150, 20, 0) is moved by (50,
        /// 20, 0). A clone is returned so callers cannot alter the cached box.
        /// </summary>
        private BoundingBox GetCachedBoundingBox()
        {
            var matrix = GetTransform().BuildMatrix();
            if (boundingBox != null && boundingBoxMatrix != null && GeometryHelper.RotationsEqual(boundingBoxMatrix, matrix))
            {
                if (!GeometryHelper.TranslationsEqual(boundingBoxMatrix, matrix))
                {
                    var offset = new Priteza.Geom3D.Vector3D(matrix[3, 0] - boundingBoxMatrix[3, 0], matrix[3, 1] - boundingBoxMatrix[3, 1], matrix[3, 2] - boundingBoxMatrix[3, 2]);
                    boundingBox.Translate(offset);
                    boundingBoxMatrix = matrix;
                }
            }
            else
            {
                boundingBox = BuildBoundingBox(matrix);
                boundingBoxMatrix = matrix;
            }
            return (BoundingBox) boundingBox.Clone();
        }

        /// <summary>
        /// Does nothing by default; subclasses that support rotation override it.
        /// </summary>
        public virtual void Rotate(Priteza.Geom3D.Vector3D axis, double angle)
        {
        }

        public double RotateAngleX { get; protected set; }

        public double RotateAngleY { get; protected set; }

        public double RotateAngleZ { get; protected set; }

        public virtual void Flip(Priteza.Geom3D.Vector3D axis)
        {
        }

        public abstract double ConnectorHeight { get; }

        /// <summary>
        /// Null until a subclass first creates the list in Rotate or Flip.
        /// </summary>
        public List<RotateFlipStep> RotateFlipSteps { get; protected set; }
    }
}
