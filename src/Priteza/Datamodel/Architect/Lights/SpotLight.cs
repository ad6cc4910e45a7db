/*
 * A Light aimed along Direction with a cone half-angle Cutoff, which keeps an ObjectLight snapshot
 * of itself as IndicatorLight. CalcIndicatorArea intersects the cone axis with the plane Z = 0 and
 * builds the lit ellipse there as a 2D Area. IndicatorArea holds that result until the next call.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Lights
{
    // A light that shines in a cone (Cutoff degrees from Direction).
    [Serializable]
    public class SpotLight : Light
    {
        public SpotLight()
        {
            Direction = new Vector3D(0, 0, -1);
            Cutoff = 30;
            IsOn = true;
            // Taken after Direction and Cutoff are set, so the snapshot records them instead of
            // the ObjectLight defaults.
            IndicatorLight = new ObjectLight(this);
        }

        public SpotLight(Point3D position, Vector3D direction, Color color, double intensityLumen) : this()
        {
            Connector = new DefaultConnector(position);
            Direction = direction;
            Color = color;
            IntensityLumen = intensityLumen;
            // Rebuilt because the snapshot made in the parameterless constructor holds the default
            // colour and intensity.
            IndicatorLight = new ObjectLight(this);
        }

        public Vector3D Direction { get; set; }

        // Half the opening angle of the cone, in degrees.
        public double Cutoff { get; set; }

        public ObjectLight IndicatorLight { get; set; }

        public bool IsOn { get; set; }

        public bool ShowTmp { get; set; }

        public Area IndicatorArea { get; private set; }

        public void CalcIndicatorArea()
        {
            // Reset first, so every early return leaves an empty area rather than the previous
            // result.
            IndicatorArea = new Area();
            Vector3D direction = Direction;
            if (direction.Length() == 0)
            {
                return;
            }
            direction.Normalize();
            Point3D position = Position;
            // No footprint when the beam does not point downward (Z at or above -1e-6) or when the
            // light sits at or below Z = 0.
            if (direction.Z >= -1e-6 || position.Z <= 0)
            {
                return;
            }
            // Distance along the unit axis down to Z = 0. For example, position Z 2400 and
            // direction Z -0.8 give 3000.
            double distance = position.Z / -direction.Z;
            Point3D centre = position + direction * distance;
            // Cone radius at that distance, with Cutoff capped at 89 degrees so the tangent stays
            // finite. For example, 3000 × tan 30° ≈ 1732.
            double radius = distance * Math.Tan(Math.Min(Cutoff, 89) * Math.PI / 180);
            // A tilted axis stretches the spot along its horizontal aim. For example, 1 / 0.8 =
            // 1.25, so the ellipse is 1.25 times longer than it is wide.
            double stretch = 1 / -direction.Z;
            // Ellipse centred on the origin, with its long axis along local X.
            Area ellipse = new Area(new Ellipse2D(-radius * stretch, -radius, 2 * radius * stretch, 2 * radius));
            AffineTransform place = AffineTransform.GetTranslateInstance(centre.X, centre.Y);
            // The ellipse is rotated so its long axis lies on the horizontal aim, then translated
            // to the hit point. A straight-down beam gives atan2(0, 0) = 0 and a circle.
            place.Concatenate(AffineTransform.GetRotateInstance(Math.Atan2(direction.Y, direction.X)));
            IndicatorArea = ellipse.CreateTransformedArea(place);
        }
    }
}
