using System;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Xunit;

namespace Priteza.Tests
{
    public class GeometryTests
    {
        [Fact]
        public void AreaUnionDifferenceAndIntersection()
        {
            var union = new Area(0, 0, 10, 10);
            union.Add(new Area(5, 0, 10, 10));
            Assert.Equal(150, union.CalculateArea(), 6);
            Assert.Equal(15, union.GetBounds().Width, 6);

            var withHole = new Area(0, 0, 10, 10);
            withHole.Subtract(new Area(2, 2, 4, 4));
            Assert.Equal(84, withHole.CalculateArea(), 6);
            Assert.False(withHole.Contains(new Point2D(4, 4)));
            Assert.True(withHole.Contains(new Point2D(1, 1)));

            var common = new Area(0, 0, 10, 10);
            common.Intersect(new Area(5, 5, 10, 10));
            Assert.Equal(25, common.CalculateArea(), 6);

            var apart = new Area(0, 0, 1, 1);
            apart.Intersect(new Area(5, 5, 1, 1));
            Assert.True(apart.IsEmpty());
        }

        [Fact]
        public void AreaTransformRotatesAboutAPoint()
        {
            Area moved = new Area(0, 0, 4, 2).CreateTransformedArea(AffineTransform.GetRotateInstance(Math.PI / 2, 0, 0));
            Rectangle2D bounds = moved.GetBounds();
            Assert.Equal(-2, bounds.X, 6);
            Assert.Equal(0, bounds.Y, 6);
            Assert.Equal(2, bounds.Width, 6);
            Assert.Equal(4, bounds.Height, 6);
        }

        [Fact]
        public void MatrixProductAppliesTheLeftMatrixFirstAndInverseUndoesIt()
        {
            Matrix4D m = Matrix4D.BuildTranslation(10, 0, 0) * Matrix4D.BuildRotationZ(Math.PI / 2);
            Point3D p = m.Transform(new Point3D(1, 0, 0));
            Assert.Equal(0, p.X, 9);
            Assert.Equal(11, p.Y, 9);
            Point3D back = m.Inverse.Transform(p);
            Assert.Equal(1, back.X, 9);
            Assert.Equal(0, back.Y, 9);
            Vector3D v = m.Transform(Vector3D.OrtX);
            Assert.Equal(1, v.Y, 9);
        }

        [Fact]
        public void PlaneMapsItsCoordinatesAndMeasuresSignedDistance()
        {
            var plane = new Plane(new Point3D(0, 5, 0), Vector3D.OrtX, Vector3D.OrtZ);
            Point3D onPlane = plane.TransformTo3D(new Point2D(2, 3));
            Assert.Equal(new Point3D(2, 5, 3), onPlane);
            Point2D projected = plane.Project(new Point3D(2, 9, 3));
            Assert.Equal(2, projected.X, 9);
            Assert.Equal(3, projected.Y, 9);
            Assert.Equal(-4, Plane.DotPoint(plane, new Point3D(0, 9, 0)), 9);
            plane.Shift(1);
            Assert.Equal(4, plane.Origin.Y, 9);
        }
    }
}
