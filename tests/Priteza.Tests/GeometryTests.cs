/*
 * Checks the 2D and 3D geometry helpers with small worked cases. They cover area union,
 * difference, intersection and transforms, matrix order and inverse, and plane coordinates. They
 * also cover hex parsing, clamping, float text that ignores the culture, and the easing and
 * interpolation curves.
 */
using System;
using System.Globalization;
using System.Threading;
using App.Materials;
using CameraAnimations;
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
            // Two 10 by 10 squares that overlap by 5 in X join into a 15 by 10 area, which is 150.
            union.Add(new Area(5, 0, 10, 10));
            Assert.Equal(150, union.CalculateArea(), 6);
            Assert.Equal(15, union.GetBounds().Width, 6);

            var withHole = new Area(0, 0, 10, 10);
            // A 4 by 4 hole at (2,2) leaves 100 − 16 = 84; the point (4,4) is inside the hole and
            // (1,1) is outside it.
            withHole.Subtract(new Area(2, 2, 4, 4));
            Assert.Equal(84, withHole.CalculateArea(), 6);
            Assert.False(withHole.Contains(new Point2D(4, 4)));
            Assert.True(withHole.Contains(new Point2D(1, 1)));

            var common = new Area(0, 0, 10, 10);
            // The squares share the 5 by 5 corner from (5,5) to (10,10), which is 25.
            common.Intersect(new Area(5, 5, 10, 10));
            Assert.Equal(25, common.CalculateArea(), 6);

            var apart = new Area(0, 0, 1, 1);
            // Unit squares 4 apart share nothing, so the result is empty.
            apart.Intersect(new Area(5, 5, 1, 1));
            Assert.True(apart.IsEmpty());
        }

        [Fact]
        public void AreaTransformRotatesAboutAPoint()
        {
            // A quarter turn about the origin sends (x, y) to (−y, x), so the 4 by 2 rectangle
            // ends up spanning x from −2 to 0 and y from 0 to 4.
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
            // (1,0,0) is first moved to (11,0,0) and then turned a quarter about Z to (0,11,0),
            // which shows the left factor applies first.
            Matrix4D m = Matrix4D.BuildTranslation(10, 0, 0) * Matrix4D.BuildRotationZ(Math.PI / 2);
            Point3D p = m.Transform(new Point3D(1, 0, 0));
            Assert.Equal(0, p.X, 9);
            Assert.Equal(11, p.Y, 9);
            // The inverse must bring the point back to (1,0,0).
            Point3D back = m.Inverse.Transform(p);
            Assert.Equal(1, back.X, 9);
            Assert.Equal(0, back.Y, 9);
            // A vector ignores the translation and is only turned, so the X axis becomes the Y
            // axis.
            Vector3D v = m.Transform(Vector3D.OrtX);
            Assert.Equal(1, v.Y, 9);
        }

        [Fact]
        public void PlaneMapsItsCoordinatesAndMeasuresSignedDistance()
        {
            // The origin is at Y = 5 and the plane axes run along X and Z, so plane point (2,3)
            // maps to (2,5,3), and projecting drops the Y.
            var plane = new Plane(new Point3D(0, 5, 0), Vector3D.OrtX, Vector3D.OrtZ);
            Point3D onPlane = plane.TransformTo3D(new Point2D(2, 3));
            Assert.Equal(new Point3D(2, 5, 3), onPlane);
            Point2D projected = plane.Project(new Point3D(2, 9, 3));
            Assert.Equal(2, projected.X, 9);
            Assert.Equal(3, projected.Y, 9);
            // The signed distance of a point at Y = 9 is −4, so the plane's normal points along
            // negative Y; Shift(1) moves the origin that way, to Y = 4.
            Assert.Equal(-4, Plane.DotPoint(plane, new Point3D(0, 9, 0)), 9);
            plane.Shift(1);
            Assert.Equal(4, plane.Origin.Y, 9);
        }

        [Fact]
        public void HexCodecParsesPrefixedHexAndRejectsTheRest()
        {
            // A 0x prefix is required and an odd digit count gets a leading zero, so 1a2 gives the
            // bytes 01 and A2; a lone X also works as the prefix.
            Assert.Equal(new byte[] { 0x01, 0xA2 }, HexCodec.ParseHex("0x1a2"));
            Assert.Equal("01A2", HexCodec.ToHexString(HexCodec.ParseHex("X1A2")));
            // A missing prefix or a non-hex digit throws FormatException.
            Assert.Throws<FormatException>(() => HexCodec.ParseHex("1A2"));
            Assert.Throws<FormatException>(() => HexCodec.ParseHex("0x1G"));
            // A five-byte string is rejected, while a four-byte string gives 0.
            Assert.Throws<FormatException>(() => HexCodec.ValidateHexString("0x0102030405"));
            Assert.Equal(0, HexCodec.ValidateHexString("0x01020304"));
        }

        [Fact]
        public void GeometryHelperClampsAndWritesFloatsWithAPointInAnyCulture()
        {
            // The arguments are the lower bound, the upper bound, then the value.
            Assert.Equal(2f, GeometryHelper.Clamp(2, 5, 1));
            Assert.Equal(5f, GeometryHelper.Clamp(2, 5, 7));
            Assert.Equal(3.5f, GeometryHelper.Clamp(2, 5, 3.5f));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // German formatting writes a decimal comma, so this checks the float is written
                // with a point; the finally block restores the thread's culture for later tests.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal("1.5", GeometryHelper.FloatToInvariantString(1.5f));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EveryEasingRunsFromZeroToOneAndTheSymmetricOnesPassTheMiddle()
        {
            foreach (Func<double, double> ease in new Func<double, double>[] { Easing.EaseOutCubic, Easing.EaseInCubic, Easing.EaseOutSine,
                Easing.EaseInOutCubic, Easing.EaseInOutQuad, Easing.EaseInOutBack, Easing.Linear })
            {
                // Every easing must map 0 to 0 and 1 to 1.
                Assert.Equal(0, ease(0), 9);
                Assert.Equal(1, ease(1), 9);
            }
            Assert.Equal(0.5, Easing.EaseInOutCubic(0.5), 9);
            Assert.Equal(0.5, Easing.EaseInOutQuad(0.5), 9);
            Assert.Equal(0.5, Easing.EaseInOutBack(0.5), 9);
            // At 0.5, ease-in cubic must give 0.125, the same as 0.5³.
            Assert.Equal(0.125, Easing.EaseInCubic(0.5), 9);
            Assert.True(Easing.EaseInOutBack(0.1) < 0, "the back easing first moves backwards");

            // A closed path (last value = first) sampled past its end, where an overshooting easing takes it, goes round again.
            double[] loop = { 0, 10, 0, -10, 0 };
            // The values at 0.3 and 1.3 must be equal, so one unit of the parameter runs once
            // round the path.
            Assert.Equal(Interpolation.CatmullRom(loop, 0.3), Interpolation.CatmullRom(loop, 1.3), 9);
        }
    }
}
