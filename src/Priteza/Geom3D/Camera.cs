/*
 * Keeps the view settings and turns them into a world-to-view matrix and picture positions. Public
 * setters go through Set, which raises CameraViewChanged only when a value differs. LookAt and
 * Assign write fields directly and raise the event once afterwards, while Clone raises nothing.
 * GetViewMatrix builds the view axes from Pan and Tilt through CalculateUpForward and moves
 * Location to the origin. Project runs points through that matrix before scaling them to pixels.
 */
using System;

namespace Priteza.Geom3D
{
    // The view into the model. Convention: world Z up; Pan and Tilt in radians: the horizontal view direction is (0,
    // -1) turned counter-clockwise by Pan (Pan 0 looks along -Y, PI/2 along +X); Tilt raises it (PI/2 looks straight
    // up); AngleOfView is the horizontal field of view in degrees. Location is the eye; Offset is the distance to the
    // point looked at (Target). For a parallel projection Width and Height are the size of the visible window in model
    // units.
    [Serializable]
    public class Camera
    {
        public enum ProjectionType
        {
            Perspective,
            Parallel
        }

        private Point3D m_location;
        private double m_pan;
        private double m_tilt;
        /// <summary>
        /// Defaults are a 60° horizontal field of view, Near 10 and Far 100000. Width and Height
        /// stay 0, which Project reads as unset.
        /// </summary>
        private double m_angleOfView = 60;
        private double m_offset;
        private double m_near = 10;
        private double m_far = 100000;
        private int m_width;
        private int m_height;
        private ProjectionType m_projection = ProjectionType.Perspective;

        /// <summary>
        /// The attribute targets the event's backing field, so handlers are left out when the
        /// camera is serialized.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler CameraViewChanged;

        public bool Initialized { get; set; }

        public Point3D Location
        {
            get { return m_location; }
            set { Set(ref m_location, value); }
        }

        public double Pan
        {
            get { return m_pan; }
            set { Set(ref m_pan, value); }
        }

        public double Tilt
        {
            get { return m_tilt; }
            set { Set(ref m_tilt, value); }
        }

        public double AngleOfView
        {
            get { return m_angleOfView; }
            set { Set(ref m_angleOfView, value); }
        }

        public double Offset
        {
            get { return m_offset; }
            set { Set(ref m_offset, value); }
        }

        public double Near
        {
            get { return m_near; }
            set { Set(ref m_near, value); }
        }

        public double Far
        {
            get { return m_far; }
            set { Set(ref m_far, value); }
        }

        public int Width
        {
            get { return m_width; }
            set { Set(ref m_width, value); }
        }

        public int Height
        {
            get { return m_height; }
            set { Set(ref m_height, value); }
        }

        public ProjectionType Projection
        {
            get { return m_projection; }
            set { Set(ref m_projection, value); }
        }

        public Vector3D Forward
        {
            get
            {
                // These initial values exist only because ref arguments must be assigned;
                // CalculateUpForward overwrites both.
                Vector3D up = Vector3D.OrtZ, forward = Vector3D.OrtX;
                CalculateUpForward(Tilt, Pan, ref up, ref forward);
                return forward;
            }
        }

        /// <summary>
        /// CopyFrom assigns fields directly, so the copy raises no event and has no subscribers.
        /// </summary>
        public Camera Clone()
        {
            var result = new Camera();
            result.CopyFrom(this);
            return result;
        }

        public void Assign(Camera other)
        {
            // A null or self argument does nothing; otherwise exactly one event follows, even if
            // no field changed.
            if (other == null || ReferenceEquals(other, this))
            {
                return;
            }
            CopyFrom(other);
            OnCameraViewChanged();
        }

        /// <summary>
        /// Inverts CalculateUpForward and ignores the vector's length. Example: (1, 0, 0) gives
        /// Tilt 0 and Pan PI/2, and (0, -1, 1) gives Pan 0 and Tilt PI/4.
        /// </summary>
        public void LookAt(Vector3D direction)
        {
            double horizontal = Math.Sqrt(direction.X * direction.X + direction.Y * direction.Y);
            if (horizontal == 0 && direction.Z == 0)
            {
                return;
            }
            m_tilt = Math.Atan2(direction.Z, horizontal);
            // Looking straight up or down leaves Pan undefined, so it is kept and only Tilt
            // becomes ±PI/2.
            if (horizontal > 0)
            {
                m_pan = Math.Atan2(direction.X, -direction.Y);
            }
            OnCameraViewChanged();
        }

        /// <summary>
        /// Pan 0, Tilt 0 gives forward (0, -1, 0) and up (0, 0, 1). For any angles both stay unit
        /// length and perpendicular to each other. Example: Pan PI/2 turns forward to (1, 0, 0).
        /// </summary>
        public static void CalculateUpForward(double tilt, double pan, ref Vector3D up, ref Vector3D forward)
        {
            double sinPan = Math.Sin(pan), cosPan = Math.Cos(pan), sinTilt = Math.Sin(tilt), cosTilt = Math.Cos(tilt);
            forward = new Vector3D(cosTilt * sinPan, -cosTilt * cosPan, sinTilt);
            up = new Vector3D(-sinTilt * sinPan, sinTilt * cosPan, cosTilt);
        }

        public Matrix4D GetViewMatrix()
        {
            Vector3D up = Vector3D.OrtZ, forward = Vector3D.OrtX;
            CalculateUpForward(Tilt, Pan, ref up, ref forward);
            Vector3D right = forward.VectorProduct(up);
            Point3D eye = Location;
            // The columns are right, up and forward, so after the -eye translation a point's view
            // X, Y and Z are its dot products with them. View Z is therefore the distance ahead of
            // the eye.
            var rotation = new Matrix4D(right.X, up.X, forward.X, right.Y, up.Y, forward.Y, right.Z, up.Z, forward.Z);
            return Matrix4D.BuildTranslation(-eye.X, -eye.Y, -eye.Z) * rotation;
        }

        // Where point shows in a picture of pictureWidth × pictureHeight pixels: X and Y in pixels from the top left, Z
        // the distance ahead of the eye (at most Near: not visible).
        public Point3D Project(Point3D point, double pictureWidth, double pictureHeight)
        {
            Point3D p = GetViewMatrix().Transform(point);
            double scale;
            if (Projection == ProjectionType.Parallel)
            {
                // Uses Width if set, else Height widened by the picture's aspect ratio, else
                // pictureWidth (scale 1). Example: Height 500 with an 800 × 400 picture gives 1000
                // units and scale 0.8.
                double windowWidth = Width > 0 ? Width : (Height > 0 ? Height * pictureWidth / pictureHeight : pictureWidth);
                scale = pictureWidth / windowWidth;
            }
            else
            {
                // Nothing at or behind the eye has a perspective image, so X and Y become NaN
                // while Z is still returned.
                if (p.Z <= 0)
                {
                    return new Point3D(double.NaN, double.NaN, p.Z);
                }
                // The scale is half the picture width over tan of half the angle, divided by
                // depth. Example: AngleOfView 90, an 800 px picture and Z 100 give scale 4, so
                // view X 50 lands at pixel 600.
                scale = pictureWidth / 2 / Math.Tan(AngleOfView * Math.PI / 360) / p.Z;
            }
            // Picture Y grows downward, hence the minus; the view origin maps to the picture
            // centre.
            return new Point3D(pictureWidth / 2 + p.X * scale, pictureHeight / 2 - p.Y * scale, p.Z);
        }

        private void CopyFrom(Camera other)
        {
            m_location = other.m_location;
            m_pan = other.m_pan;
            m_tilt = other.m_tilt;
            m_angleOfView = other.m_angleOfView;
            m_offset = other.m_offset;
            m_near = other.m_near;
            m_far = other.m_far;
            m_width = other.m_width;
            m_height = other.m_height;
            m_projection = other.m_projection;
            Initialized = other.Initialized;
        }

        private void Set<T>(ref T field, T value)
        {
            // An equal value neither assigns nor raises the event; the comparison uses
            // object.Equals.
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            OnCameraViewChanged();
        }

        protected virtual void OnCameraViewChanged()
        {
            CameraViewChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
