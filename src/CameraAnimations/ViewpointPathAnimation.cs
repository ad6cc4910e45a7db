/*
 * Moves a scene camera over time from keyframes or jumps it to a target viewpoint.
 * ViewpointPathAnimation collects location keyframes and orientation keyframes through its Set
 * methods, which are chained fluently. On each UpdateCamera call it turns the elapsed time into
 * eased progress and samples every keyframe list at that progress to set the camera's look
 * direction, location, offset and angle of view. ViewpointTransition leaves the camera alone until
 * its duration has passed, then copies the target viewpoint onto it in one step. When a parent
 * animation is given, both classes subscribe to its SceneCameraChanged event between Start and
 * Stop, so that event drives the updates; each update then invokes a MoveCameraCommand and fires
 * Updator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.View3D;


namespace CameraAnimations
{
    /// <summary>
    /// Location keyframes and orientation keyframes are independent: either, both or neither may be
    /// set, and each is applied only when its Has flag is true.
    /// </summary>
    public class ViewpointPathAnimation : AnimationBase
    {
        /// <summary>
        /// Set only by the Viewpoint overload of SetPathPoints, which derives PathPoints, Offsets
        /// and AnglesOfView from it index by index.
        /// </summary>
        protected List<Priteza.Datamodel.Viewpoints.Viewpoint> SourceViewpoints;
        /// <summary>
        /// Replaced by the Viewpoint and Point3D overloads, but appended to by the GeneralPath
        /// overload, so a GeneralPath call after another overload extends the earlier points.
        /// </summary>
        protected List<Priteza.Geom3D.Point3D> PathPoints;
        protected List<Priteza.Datamodel.Viewpoints.Viewpoint> ViewpointTargets;
        protected List<Priteza.Geom3D.Vector3D> OrientationVectors;
        /// <summary>
        /// Offsets and AnglesOfView stay null unless viewpoints supplied the path, and UpdateCamera
        /// skips them while they are null.
        /// </summary>
        protected List<double> Offsets;
        protected List<double> AnglesOfView;
        protected bool HasPathPoints;
        protected bool HasOrientations;
        /// <summary>
        /// Null when built without a parent; Start and Stop then subscribe nothing, and
        /// UpdateCamera must be called some other way.
        /// </summary>
        private CameraAnimation parentAnimation;
        
        /// <summary>
        /// Both lists start empty so that the GeneralPath overloads can append to them without a
        /// prior call.
        /// </summary>
        public ViewpointPathAnimation(TimeSpan duration, CameraAnimation parentAnimation)
         : base(duration)
        {
            this.parentAnimation = parentAnimation;
            PathPoints = new List<Priteza.Geom3D.Point3D>();
            OrientationVectors = new List<Priteza.Geom3D.Vector3D>();
        }

        public ViewpointPathAnimation(double speed, CameraAnimation parentAnimation)
         : base(speed)
        {
            this.parentAnimation = parentAnimation;
            PathPoints = new List<Priteza.Geom3D.Point3D>();
            OrientationVectors = new List<Priteza.Geom3D.Vector3D>();
        }

        public ViewpointPathAnimation(TimeSpan duration)
            : this(duration, null)
        {
        }

        public ViewpointPathAnimation(double speed)
            : this(speed, null)
        {
        }

        /// <summary>
        /// Copies X, Y, Z, Offset and AngleOfView from each viewpoint, so all three lists have one
        /// entry per viewpoint at the same index.
        /// </summary>
        public ViewpointPathAnimation SetPathPoints(List<Viewpoint> viewpoints)
        {
            SourceViewpoints = viewpoints;
            PathPoints = SourceViewpoints.Select(x => new Point3D(x.X, x.Y, x.Z)).ToList();
            Offsets = SourceViewpoints.Select(x => x.Offset).ToList();
            AnglesOfView = SourceViewpoints.Select(x => x.AngleOfView).ToList();
            HasPathPoints = true;
            return this;
        }

        /// <summary>
        /// Keeps the caller's list itself, and leaves any earlier Offsets and AnglesOfView in
        /// place.
        /// </summary>
        public ViewpointPathAnimation SetPathPoints(List<Point3D> points)
        {
            PathPoints = points;
            HasPathPoints = true;
            return this;
        }

        /// <summary>
        /// Each path is flattened by GetPathPoints at the current level's center height, and the
        /// points of all paths are concatenated in order.
        /// </summary>
        public ViewpointPathAnimation SetPathPoints(List<Priteza.Geom2D.Shapes.GeneralPath> paths)
        {
            foreach (Priteza.Geom2D.Shapes.GeneralPath path in paths)
            {
                PathPoints.AddRange(GetPathPoints(path));
            }

            HasPathPoints = true;
            return this;
        }

        /// <summary>
        /// Keeps only the forward vector, Item2, of each viewpoint's tilt and pan; the up vector is
        /// discarded.
        /// </summary>
        public ViewpointPathAnimation SetOrientations(List<Priteza.Datamodel.Viewpoints.Viewpoint> viewpoints)
        {
            ViewpointTargets = viewpoints;
            OrientationVectors = ViewpointTargets.Select(x => GetUpForward(x).Item2).ToList();
            HasOrientations = true;
            return this;
        }

        /// <summary>
        /// Appends the points of each path as vectors from the origin.
        /// </summary>
        public ViewpointPathAnimation SetOrientations(List<Priteza.Geom2D.Shapes.GeneralPath> paths)
        {
            foreach (Priteza.Geom2D.Shapes.GeneralPath path in paths)
            {
                OrientationVectors.AddRange(GetPathVectors(path));
            }

            HasOrientations = true;
            return this;
        }

        public ViewpointPathAnimation SetOrientations(List<Priteza.Geom3D.Vector3D> vectors)
        {
            OrientationVectors = vectors;
            HasOrientations = true;
            return this;
        }

        /// <summary>
        /// The base duration field, when nonzero, is passed to GetPathDuration as a speed, so
        /// SetPathPoints must come before Start for the path length to count. With no path points
        /// the result is zero and the first update jumps straight to the end.
        /// </summary>
        public override void Start()
        {
            running = true;
            startingMoment = DateTime.Now;
            if (duration != 0.0)
            {
                internalDuration = GetPathDuration(duration);
            }

            if (parentAnimation != null)
            {
                parentAnimation.SceneCameraChanged += OnCameraChanged;
            }
        }

        /// <summary>
        /// Unsubscribes the handler that Start added.
        /// </summary>
        public override void Stop()
        {
            running = false;
            if (parentAnimation != null)
            {
                parentAnimation.SceneCameraChanged -= OnCameraChanged;
            }
        }

        private void OnCameraChanged(object sender, Camera camera)
        {
            UpdateCamera(camera);
        }

        /// <summary>
        /// Progress is elapsed milliseconds over internalDuration, clamped to 1. With 4000 ms, an
        /// update 1000 ms after Start gives 0.25, and one at 5000 ms gives 1.25, clamped to 1. A
        /// zero duration is forced to 1, so the animation finishes on its first update.
        /// </summary>
        protected override void UpdateCamera(Camera camera)
        {
            if (!running)
            {
                return;
            }

            DateTime dateTime = DateTime.Now;
            double progress;
            // If the clock reads earlier than startingMoment, the update does nothing.
            if (dateTime >= startingMoment)
            {
                progress = (dateTime - startingMoment).TotalMilliseconds / internalDuration.TotalMilliseconds;
                progress = ((internalDuration.TotalMilliseconds == 0.0 || (progress > 1.0)) ? 1.0 : progress);
                double easedProgress;
                // The same effect at both ends uses the single-effect overload; otherwise both are
                // passed to the blended overload.
                if (sourceAnimationEffect == targetAnimationEffect)
                {
                    easedProgress = AnimationEffect(sourceAnimationEffect, progress);
                }
                else
                {
                    easedProgress = AnimationEffect(sourceAnimationEffect, targetAnimationEffect, progress);
                }
                
                // Orientation is applied before location. Both use the eased progress, so
                // keyframes follow the easing curve rather than linear time.
                if (HasOrientations)
                {
                    ApplyOrientations(OrientationVectors, easedProgress, camera);
                }

                if (HasPathPoints)
                {
                    ApplyLocations(PathPoints, easedProgress, camera);
                    if (Offsets != null) ApplyOffsets(Offsets, easedProgress, camera);
                    if (AnglesOfView != null) ApplyAnglesOfView(AnglesOfView, easedProgress, camera);
                }

                // CameraStep runs after all keyframe values are set and before the view is
                // refreshed.
                if (CameraStep != null)
                {
                    CameraStep(camera);
                }

                RefreshView(camera);
                if (CameraUpdated != null)
                {
                    CameraUpdated(camera);
                }

                // The exact comparison holds because the clamp above assigns exactly 1.0. Stop
                // runs before AnimationEnded, so the handler sees an animation that is no longer
                // running or subscribed.
                if (progress == 1.0)
                {
                    Stop();
                    if (AnimationEnded != null)
                    {
                        AnimationEnded();
                    }
                }
                
                return;
            }
        }

        /// <summary>
        /// Each axis is sampled separately at the same progress, and the three results form the new
        /// location.
        /// </summary>
        protected void ApplyLocations(List<Point3D> points, double progress, Camera camera)
        {
            double x = SampleKeyframes(points.Select(p => p.X), progress);
            double y = SampleKeyframes(points.Select(p => p.Y), progress);
            double z = SampleKeyframes(points.Select(p => p.Z), progress);
            camera.Location = new Point3D(x, y, z);

        }

        protected void ApplyOffsets(List<double> offsets, double progress, Camera camera)
        {
            camera.Offset = SampleKeyframes(offsets.ToArray(), progress);
        }

        protected void ApplyAnglesOfView(List<double> anglesOfView, double progress, Camera camera)
        {
            camera.AngleOfView = SampleKeyframes(anglesOfView.ToArray(), progress);
        }

        /// <summary>
        /// The vector components are sampled independently, and their combination is passed to
        /// LookAt as the direction.
        /// </summary>
        protected void ApplyOrientations(List<Vector3D> vectors, double progress, Camera camera)
        {
            double x = SampleKeyframes(vectors.Select(v => v.X), progress);
            double y = SampleKeyframes(vectors.Select(v => v.Y), progress);
            double z = SampleKeyframes(vectors.Select(v => v.Z), progress);
            camera.LookAt(new Vector3D(x, y, z));
        }

        /// <summary>
        /// Invokes a MoveCameraCommand for the camera, then fires Updator.
        /// </summary>
        protected void RefreshView(Camera camera)
        {
            new MoveCameraCommand(ViewerStrings.MOVE_CAMERA, camera, true).Invoke();
            Updator.FireUpdate();
        }

        /// <summary>
        /// CalculateUpForward fills both vectors through ref parameters from tilt and pan.
        /// </summary>
        private (Vector3D, Vector3D) GetUpForward(Viewpoint viewpoint)
        {
            Vector3D up = default(Vector3D);
            Vector3D forward = default(Vector3D);
            Camera.CalculateUpForward(viewpoint.Tilt, viewpoint.Pan, ref up, ref forward);
            return (up, forward);
        }

        /// <summary>
        /// Flattens a 2D path into 3D points that all use the Z of the current level's bounding-box
        /// center. Move only records the pen position. The first Line adds its start point once,
        /// while later subpaths' Move points are not added. Quad and Cubic add their start point
        /// every time, so a curve after another segment repeats the join point. Close adds nothing.
        /// Example: Move(0,0), Line(10,0), Line(10,5) gives (0,0,z), (10,0,z), (10,5,z).
        /// </summary>
        private List<Point3D> GetPathPoints(GeneralPath path)
        {
            BoundingBox boundingBox = ViewpointFactory.GetLevelBounds(Get.CurLevel);
            PathIterator pathIterator = path.GetPathIterator(null, 1.0);
            double lastX = 0.0;
            double lastY = 0.0;
            List<Point3D> list = new List<Point3D>();
            // Six slots hold the largest segment, a cubic with two control points and an end
            // point.
            double[] coords = new double[6];
            while (!pathIterator.IsDone())
            {
                switch (pathIterator.CurrentSegment(coords))
                {
                    case PathIteratorSeg.Move:
                        lastX = coords[0];
                        lastY = coords[1];
                        break;
                    case PathIteratorSeg.Line:
                        if (list.Count == 0) list.Add(new Point3D(lastX, lastY, boundingBox.CenterPoint.Z));
                        list.Add(new Point3D(coords[0], coords[1], boundingBox.CenterPoint.Z));
                        lastX = coords[0];
                        lastY = coords[1];
                        break;
                    case PathIteratorSeg.Quad:
                        list.Add(new Point3D(lastX, lastY, boundingBox.CenterPoint.Z));
                        list.Add(new Point3D(coords[0], coords[1], boundingBox.CenterPoint.Z));
                        list.Add(new Point3D(coords[2], coords[3], boundingBox.CenterPoint.Z));
                        lastX = coords[2];
                        lastY = coords[3];
                        break;
                    case PathIteratorSeg.Cubic:
                        list.Add(new Point3D(lastX, lastY, boundingBox.CenterPoint.Z));
                        list.Add(new Point3D(coords[0], coords[1], boundingBox.CenterPoint.Z));
                        list.Add(new Point3D(coords[2], coords[3], boundingBox.CenterPoint.Z));
                        list.Add(new Point3D(coords[4], coords[5], boundingBox.CenterPoint.Z));
                        lastX = coords[4];
                        lastY = coords[5];
                        break;
                    case PathIteratorSeg.Close:
                        break;
                }

                pathIterator.Next();
            }

            return list;
        }

        /// <summary>
        /// Turns each flattened point into a vector from the origin for use as a look direction.
        /// </summary>
        private List<Vector3D> GetPathVectors(GeneralPath path)
        {
            return GetPathPoints(path).Select(p => p.GetVector()).ToList();
        }

        /// <summary>
        /// Sums the distances between consecutive path points and divides by speed, which is read
        /// as distance per millisecond. Example: (0,0,0), (3,4,0), (3,4,12) gives 5 + 12 = 17; at
        /// speed 0.01 that is 1700 ms.
        /// </summary>
        protected TimeSpan GetPathDuration(double speed)
        {
            if (!HasPathPoints)
            {
                return TimeSpan.FromMilliseconds(0.0);
            }

            double distance = 0.0;
            for (int index = 0; index < PathPoints.Count; index++)
            {
                // This guard stops the last point from being paired with an index past the end.
                if (index + 1 < PathPoints.Count)
                {
                    distance += PathPoints[index].Distance(PathPoints[index + 1]);
                }
            }

            return TimeSpan.FromMilliseconds(distance / speed);
        }
    }

    /// <summary>
    /// No interpolation happens here: the camera keeps its state until the duration has elapsed,
    /// then takes the target viewpoint in one step.
    /// </summary>
    public class ViewpointTransition : AnimationBase
    {
        protected Viewpoint SourceViewpoint;
        protected Viewpoint TargetViewpoint;
        protected bool HasTargets;
        private SegmentedViewpointAnimation parentAnimation;

        public ViewpointTransition(TimeSpan duration, SegmentedViewpointAnimation parentAnimation)
            : base(duration)
        {
            this.parentAnimation = parentAnimation;
        }

        public ViewpointTransition(TimeSpan duration)
            : this(duration, null)
        {
        }

        /// <summary>
        /// Virtual and returning this, so subclasses can extend it while still allowing chained
        /// calls.
        /// </summary>
        public virtual ViewpointTransition SetViewpoints(Viewpoint source, Viewpoint target)
        {
            SourceViewpoint = source;
            TargetViewpoint = target;
            HasTargets = true;
            return this;
        }

        /// <summary>
        /// Unlike the path animation, Start keeps internalDuration as set by the base constructor.
        /// </summary>
        public override void Start()
        {
            running = true;
            startingMoment = DateTime.Now;
            if (parentAnimation != null)
            {
                parentAnimation.SceneCameraChanged += OnCameraChanged;
            }
        }

        public override void Stop()
        {
            running = false;
            if (parentAnimation != null)
            {
                parentAnimation.SceneCameraChanged -= OnCameraChanged;
            }
        }

        private void OnCameraChanged(object sender, Camera camera)
        {
            UpdateCamera(camera);
        }

        /// <summary>
        /// Updates before the duration has elapsed return without touching the camera. With 2000
        /// ms, calls at 500 and 1500 ms do nothing, and a call at 2100 ms applies the target,
        /// refreshes, stops and raises AnimationEnded.
        /// </summary>
        protected override void UpdateCamera(Camera camera)
        {
            if (!running)
            {
                return;
            }

            DateTime dateTime = DateTime.Now;
            double progress;
            if (dateTime >= startingMoment)
            {
                progress = (dateTime - startingMoment).TotalMilliseconds / internalDuration.TotalMilliseconds;
                progress = ((internalDuration.TotalMilliseconds == 0.0 || (progress > 1.0)) ? 1.0 : progress);
                if (progress == 1.0)
                {
                    ApplyViewpoint(SourceViewpoint, TargetViewpoint, camera);
                    if (CameraStep != null)
                    {
                        CameraStep(camera);
                    }

                    RefreshView(camera);
                    if (CameraUpdated != null)
                    {
                        CameraUpdated(camera);
                    }

                    Stop();
                    if (AnimationEnded != null)
                    {
                        AnimationEnded();
                    }
                }
                
                return;
            }
        }

        /// <summary>
        /// Location, tilt, pan, angle of view and offset are all taken from the target.
        /// </summary>
        protected void ApplyViewpoint(Viewpoint source, Viewpoint target, Camera camera)
        {
            camera.Location = new Point3D(target.Location);
            camera.Tilt = target.Tilt;
            camera.Pan = target.Pan;
            camera.AngleOfView = target.AngleOfView;
            camera.Offset = target.Offset;
        }

        protected void RefreshView(Camera camera)
        {
            new MoveCameraCommand(ViewerStrings.MOVE_CAMERA, camera, true).Invoke();
            Updator.FireUpdate();
        }
    }

    /// <summary>
    /// Pairs a transformable geometry with the transformation expected of it, plus values for angle
    /// and shift.
    /// </summary>
    public class GeometryTransform
    {
        public TransformableGeometry TransformableGeometry { get; set; }

        public TransformationKind ExpectedTransformation { get; set; }

        public double MaxShiftIfNeeded { get; set; }

        public double OriginalAngle { get; set; }

        public double OriginalShift { get; set; }

        public GeometryTransform(TransformableGeometry transformableGeometry, TransformationKind expectedTransformation)
        {
            // A null geometry throws ArgumentNullException; the three double properties start at
            // zero until they are set.
            TransformableGeometry = transformableGeometry ?? throw new ArgumentNullException("transformableGeometry");
            ExpectedTransformation = expectedTransformation;
        }
    }
}
