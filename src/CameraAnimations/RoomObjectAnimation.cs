/*
 * Animates the movable parts of room objects. The constructor turns each object's transformable
 * geometries into GeometryTransform records that hold the part's starting angle or shift, plus a
 * kind voted once per object that moves all of its parts either toward their upper end or toward
 * their lower end. After Start, each SceneCameraChanged event from the CameraAnimation calls
 * Update. Update turns elapsed clock time into eased progress, sets every part from its stored
 * start, passes part matrices to the view and redraws, stopping at progress 1. ViewpointFactory
 * stands apart: it measures a level from its wall surfaces and places eight viewpoints around a
 * box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.GraphicsEntities;
using Priteza.Geom2D;
using Priteza.Framework;
using Priteza3D.Exporter;
using Priteza.Datamodel.Viewpoints;
using Priteza.Wrapper3D;
using Priteza.Datamodel.VRSimulation;
using Priteza.Geom3D;
using Priteza.Geom3D.Nurbs.RationalBezier;
using Priteza.Datamodel.Furniture;
using Priteza.Datamodel.Intervals;

namespace CameraAnimations
{
    public class RoomObjectAnimation : AnimationBase
    {
        /// <summary>
        /// Supplies the SceneCameraChanged event that drives Update and the View that RedrawScene
        /// draws into. Start and Stop skip the subscription when this is null.
        /// </summary>
        private CameraAnimation cameraAnimationManagement;
        /// <summary>
        /// Holds one record per movable part across all objects, filled once by the constructor.
        /// RedrawScene walks the same list.
        /// </summary>
        private List<GeometryTransform> pathAnimations;

        public RoomObjectAnimation(List<RoomObject> roomObjects, TimeSpan duration, CameraAnimation cameraAnimationManagement) : base(duration) 
        {
            this.cameraAnimationManagement = cameraAnimationManagement;
            LoadObjectAnimations(roomObjects);
        }

        private void LoadObjectAnimations(List<RoomObject> roomObjects)
        {
            this.pathAnimations = new List<GeometryTransform>();
            foreach (RoomObject roomObject in roomObjects)
            {
                this.pathAnimations.AddRange(LoadObjectAnimations(roomObject));
            }
        }

        private List<GeometryTransform> LoadObjectAnimations(RoomObject ro)
        {
            var retVal = new List<GeometryTransform>();

            var groups = LoadObjectGroups(ro);

            // Sets the percentage of each translatable part's MaxShift used as its target. It
            // starts at 100 for the lowest height group and drops by 20 per group to a floor of
            // 20, giving 100, 80, 60, 40, 20, 20 and so on.
            double range = 100;
            // Tally parts below, versus at or past, the middle of their range; the vote after the
            // loop uses them.
            int countForClosed = 0;
            int countForOpened = 0;
            foreach (var group in groups)
            {
                foreach (var partGeometry in group)
                {
                    TransformationKind expectedTransformation = TransformationKind.Rotation;
                    RotatableRoomObjectGeometry rotatablePart = partGeometry as RotatableRoomObjectGeometry;
                    if (rotatablePart != null)
                    {
                        // A rotatable part below half its MaxAngle counts as closed, such as angle
                        // 30 with MaxAngle 90. An angle of 45 or more counts as opened.
                        if (rotatablePart.Angle < rotatablePart.MaxAngle / 2)
                        {
                            countForClosed++;
                        }
                        else
                        {
                            countForOpened++;
                        }
                        retVal.Add(new GeometryTransform(partGeometry, expectedTransformation) { OriginalAngle = rotatablePart.Angle });
                        continue;
                    }

                    // Parts of neither kind fall through both checks, get no record and never
                    // move.
                    var translatablePart = partGeometry as TranslatalbeRoomObjectGeometry;
                    if (translatablePart != null)
                    {
                        // Example: MaxShift 50 in the second group gives a target of 50 * 0.8 =
                        // 40, and the part counts as closed while its Shift is below 20.
                        double translationDistance = translatablePart.MaxShift * (range / 100);
                        if (translatablePart.Shift < translationDistance / 2)
                        {
                            countForClosed++;
                        }
                        else
                        {
                            countForOpened++;
                        }
                        retVal.Add(new GeometryTransform(partGeometry,expectedTransformation) { MaxShiftIfNeeded = translationDistance, OriginalShift = translatablePart.Shift });
                    }
                }
                range = Math.Max(20, range - 20);
            }
            foreach (var anim in retVal)
            {
                // More closed than opened parts selects Rotation for every record, which
                // ProcessAnimation turns into moving toward MaxAngle or the target shift. A tie or
                // an opened majority selects Translation, which moves parts toward MinAngle or
                // zero shift. With two closed parts and one opened part, all three move toward
                // their upper end.
                if (countForClosed > countForOpened)
                {
                    anim.ExpectedTransformation = TransformationKind.Rotation;
                }
                else
                {
                    anim.ExpectedTransformation = TransformationKind.Translation;
                }
            }

            return retVal;
        }


        /// <summary>
        /// This method divides a room object in groups of transformable parts. Geometries grouped inside the group are on the same Z position (that means that they belong
        /// to the same level (not layer)). Group are ordered by Z position.
        /// </summary>
        /// <param name="ro">A room object</param>
        /// <returns>A list of lists of geometries</returns>
        private List<List<TransformableGeometry>> LoadObjectGroups(RoomObject ro)
        {
            // Each geometry is keyed once, and Dictionary.Add throws if the list yields the same
            // geometry twice.
            TransformableGeometryList partList = ro.GetTransformableGeometries();
            Dictionary<TransformableGeometry, double> geometryPartsDictionary = new Dictionary<TransformableGeometry, double>();
            foreach (TransformableGeometry item in partList)
            {
                BoundingBox bBox = item.Geometry.CalculateBoundingBox();
                geometryPartsDictionary.Add(item, bBox.CenterPoint.Z);
            }
            // Groups parts by center Z rounded to a whole number, so centers at 10.2 and 9.8 share
            // a group while 10.6 starts another. Groups sort ascending by their first member's
            // unrounded Z, so index 0 is the lowest level.
            var zGroups = geometryPartsDictionary.GroupBy(o => Math.Round(o.Value)).Select(g => new { Geometries = g.Select(kvp => kvp.Key).ToList(), Position = g.First().Value }).OrderBy(o => o.Position).ToList();
            List<List<TransformableGeometry>> retVal = new List<List<TransformableGeometry>>();
            foreach (var group in zGroups)
            {
                retVal.Add(group.Geometries);
            }
            return retVal;
        }

        /// <summary>
        /// Method invoked when animation is starting.
        /// </summary>
        public override void Start()
        {
            running = true;
            // Elapsed time in Update counts from this moment, not from construction.
            startingMoment = DateTime.Now;
            if (cameraAnimationManagement != null)
            {
                // Start moves nothing by itself; parts only advance when the camera animation
                // raises SceneCameraChanged.
                cameraAnimationManagement.SceneCameraChanged += cameraAnimationManagement_SceneCameraChanged;
            }

        }

        /// <summary>
        /// Method invoked before the animation is going to stop.
        /// </summary>
        public override void Stop()
        {
            running = false;
            if (cameraAnimationManagement != null)
            {
                // Unsubscribing ends further Update calls, and parts keep whatever values the last
                // update set.
                cameraAnimationManagement.SceneCameraChanged -= cameraAnimationManagement_SceneCameraChanged;
            }
        }

        private void cameraAnimationManagement_SceneCameraChanged(object sender, Priteza.Geom3D.Camera e)
        {
            Update(e);
        }


        /// <summary>
        /// Invoked when the scene camera changes
        /// </summary>
        /// <param name="camera"></param>
        protected override void Update(Camera camera)
        {
            if (!running)
            {
                return;
            }
            DateTime now = DateTime.Now;
            // If the clock reads earlier than the start time, the update does nothing rather than
            // producing negative progress.
            if (now < startingMoment)
            {
                return;
            }
            TimeSpan passedTime = now - startingMoment;
            // Example: 500 ms after Start with a 2000 ms duration gives 0.25. A zero duration or
            // an overrun is forced to exactly 1, which the end check below depends on.
            double animationProgress = passedTime.TotalMilliseconds / internalDuration.TotalMilliseconds;
            animationProgress = (internalDuration.TotalMilliseconds == 0 || animationProgress > 1) ? 1 : animationProgress;

            double effect = 0;
            if (sourceAnimationEffect == targetAnimationEffect)
            {
                effect = AnimationEffect(sourceAnimationEffect, animationProgress);
            }
            else
            {
                effect = AnimationEffect(sourceAnimationEffect, targetAnimationEffect, animationProgress);
            }
            // Each part is set from its stored starting value, not its current one, so repeating
            // the same progress gives the same result.
            foreach (var pathAnimation in pathAnimations)
            {
                ProcessAnimation(pathAnimation, effect);
            }
            // Handlers get the camera that raised the event, before the scene is redrawn.
            if (CameraStep != null)
            {
                CameraStep(camera);
            }
            RedrawScene();
            // Stop runs before AnimationEnded, so listeners are told only after running is false
            // and the handler is unsubscribed.
            if (animationProgress == 1)
            {
                Stop();
                AnimationEnded?.Invoke();
            }
        }

        /// <summary>
        /// Chooses the movement from the part's runtime type and the record's kind; the kind is the
        /// same for every part of one object.
        /// </summary>
        private void ProcessAnimation(GeometryTransform animInfo, double effect)
        {
            if (animInfo.TransformableGeometry is Priteza.Geom3D.Objects3d.RotatableRoomObjectGeometry)
            {
                var rotatablePart = (Priteza.Geom3D.Objects3d.RotatableRoomObjectGeometry)animInfo.TransformableGeometry;
                if ((animInfo.ExpectedTransformation == TransformationKind.Rotation))
                {
                    RotateClockwise(rotatablePart.TransformablePart, animInfo.OriginalAngle, effect);
                }
                else
                {
                    RotateCounterClockwise(rotatablePart.TransformablePart, animInfo.OriginalAngle, effect);
                }
                return;
            }

            if (animInfo.TransformableGeometry is Priteza.Geom3D.Objects3d.TranslatalbeRoomObjectGeometry)
            {
                var translatablePart = (Priteza.Geom3D.Objects3d.TranslatalbeRoomObjectGeometry)animInfo.TransformableGeometry;
                if (animInfo.ExpectedTransformation == TransformationKind.Rotation)
                {
                    Translate(translatablePart.TransformablePart, animInfo.OriginalShift, animInfo.MaxShiftIfNeeded, effect);
                }
                else
                {
                    TranslateBackToSource(translatablePart.TransformablePart, animInfo.OriginalShift, animInfo.MaxShiftIfNeeded, effect);
                }
            }
        }

        private void Translate(Priteza.Geom3D.Objects3d.TransformableObject3DPart part, double originalShift, double maxShiftIfNeeded, double effect)
        {
            // Moves linearly from the starting shift to the stored target: start 10, target 40 and
            // effect 0.5 give 25.
            part.Shift = originalShift + (maxShiftIfNeeded - originalShift) * effect;
        }
        private void TranslateBackToSource(Priteza.Geom3D.Objects3d.TransformableObject3DPart part, double originalShift, double maxShiftIfNeeded, double effect)
        {
            // Moves linearly from the starting shift toward zero: start 10 with effect 0.5 gives
            // 5, and effect 1 gives 0.
            part.Shift = originalShift - (originalShift - 0) * effect;
        }

        private void RotateClockwise(Priteza.Geom3D.Objects3d.TransformableObject3DPart part, double originalAngle, double effect)
        {
            // Moves from the starting angle to the part's MaxAngle: start 30, MaxAngle 90 and
            // effect 0.5 give 60.
            part.Angle = originalAngle + (part.MaxAngle - originalAngle) * effect;
        }

        private void RotateCounterClockwise(Priteza.Geom3D.Objects3d.TransformableObject3DPart part, double originalAngle, double effect)
        {
            // Moves from the starting angle to the part's MinAngle: start 30, MinAngle 0 and
            // effect 0.5 give 15.
            part.Angle = originalAngle - (originalAngle - part.MinAngle) * effect;
        }

        private void RedrawScene()
        {
            // Passes every part's geometry and current matrix to the view wrapper first, then
            // draws the scene once for all of them.
            foreach (TransformableGeometry part in pathAnimations.Select(pa => pa.TransformableGeometry))
            {
                cameraAnimationManagement.View.Wrapper.TransformObjectGroupByKey(part, part.GetMatrix());
            }
            cameraAnimationManagement.View.Adapter.DrawScene(false);
        }
    }

    internal static class ViewpointFactory
    {
        /// <summary>
        /// Returns the box around the 3D corners of the bounds of each plane wall surface in the
        /// level's current room. Faces without a surface and non-plane surfaces are ignored; the
        /// first point seeds a zero-size box that later points grow.
        /// </summary>
        public static BoundingBox GetLevelBounds(Level selectedLevel)
        {
            BoundingBox commonBounds = null;
            List<Surface> surfaces = new List<Surface>();
            foreach (ConstructionFace cf in selectedLevel.CurrentRoom.WallFaces.GetAsCollection())
            {
                if (cf.Surface != null)
                {
                    surfaces.Add(cf.Surface);
                }

            }
            foreach (PlaneSurface surface in surfaces.OfType<PlaneSurface>())
            {
                foreach (Point3D point in surface.MainRegion.Area.GetBounds().GetBoundPoints().Select(point => surface.TransformTo3D(point)))
                {
                    if (commonBounds == null)
                    {
                        commonBounds = new BoundingBox(point.X, point.Y, point.Z, point.X, point.Y, point.Z);
                    }
                    else
                    {
                        commonBounds.Add(point);
                    }
                }
            }
            // With no plane surfaces, the result is a default-constructed box rather than null.
            return commonBounds ?? new BoundingBox();
        }

        /// <summary>
        /// Places eight viewpoints at the box center's height, each pushed out from the center
        /// along X, Y or both by half the box size plus one full size, scaled by mult. With SizeX
        /// 10, center X 0 and mult 1, the left viewpoint sits at X = -15.
        /// </summary>
        public static List<Viewpoint> CreateViewpointsWithGap(BoundingBox bBox, double mult = 1)
        {
            //0
            Viewpoint vp1 = new Viewpoint("Left_Viewpoint");
            vp1.Location = new Point3D(bBox.CenterPoint.X + mult * ((-1 * bBox.SizeX / 2) - bBox.SizeX), bBox.CenterPoint.Y, bBox.CenterPoint.Z);
            //45
            Viewpoint vp2 = new Viewpoint("Left_Top_Viewpoint");
            vp2.Location = new Point3D(bBox.CenterPoint.X + mult * ((-1 * bBox.SizeX / 2) - bBox.SizeX), bBox.CenterPoint.Y + mult * ((-1 * bBox.SizeY / 2) - bBox.SizeY), bBox.CenterPoint.Z);
            //90
            Viewpoint vp3 = new Viewpoint("Top_Viewpoint");
            vp3.Location = new Point3D(bBox.CenterPoint.X, bBox.CenterPoint.Y + mult * ((-1 * bBox.SizeY / 2) - bBox.SizeY), bBox.CenterPoint.Z);
            //135
            Viewpoint vp4 = new Viewpoint("Top_Right_Viewpoint");
            vp4.Location = new Point3D(bBox.CenterPoint.X + mult * (bBox.SizeX / 2 + bBox.SizeX), bBox.CenterPoint.Y + mult * ((-1 * bBox.SizeY / 2) - bBox.SizeY), bBox.CenterPoint.Z);
            //180
            Viewpoint vp5 = new Viewpoint("Right_Viewpoint");
            vp5.Location = new Point3D(bBox.CenterPoint.X + mult * (bBox.SizeX / 2 + bBox.SizeX), bBox.CenterPoint.Y, bBox.CenterPoint.Z);
            //225
            Viewpoint vp6 = new Viewpoint("Right_Bottom_Viewpoint");
            vp6.Location = new Point3D(bBox.CenterPoint.X + mult * (bBox.SizeX / 2 + bBox.SizeX), bBox.CenterPoint.Y + mult * (bBox.SizeY / 2 + bBox.SizeY), bBox.CenterPoint.Z);
            //270
            Viewpoint vp7 = new Viewpoint("Bottom_Viewpoint");
            vp7.Location = new Point3D(bBox.CenterPoint.X, bBox.CenterPoint.Y + mult * (bBox.SizeY / 2 + bBox.SizeY), bBox.CenterPoint.Z);
            // 315
            Viewpoint vp8 = new Viewpoint("Bottom_Left_Viewpoint");
            vp8.Location = new Point3D(bBox.CenterPoint.X + mult * ((-1 * bBox.SizeX / 2) - bBox.SizeX), bBox.CenterPoint.Y + mult * (bBox.SizeY / 2 + bBox.SizeY), bBox.CenterPoint.Z);
            // Only the name and Location of each viewpoint are set, and the list order goes from
            // Left round to Bottom_Left.
            return new List<Viewpoint> { vp1, vp2, vp3, vp4, vp5, vp6, vp7, vp8 };
        }

        /// <summary>
        /// Uses the same eight directions as CreateViewpointsWithGap but offsets by only half the
        /// box size, so with mult 1 the viewpoints lie on the box's X and Y faces and corners.
        /// SizeX 10 at center X 0 puts the left viewpoint at X = -5.
        /// </summary>
        public static List<Viewpoint> CreateViewpointsTight(BoundingBox bBox, double mult = 1)
        {
            //0
            Viewpoint vp1 = new Viewpoint("Left_Viewpoint");
            vp1.Location = new Point3D(bBox.CenterPoint.X + mult * (-1 * bBox.SizeX / 2), bBox.CenterPoint.Y, bBox.CenterPoint.Z);
            //45
            Viewpoint vp2 = new Viewpoint("Left_Top_Viewpoint");
            vp2.Location = new Point3D(bBox.CenterPoint.X + mult * (-1 * bBox.SizeX / 2), bBox.CenterPoint.Y + mult * (-1 * bBox.SizeY / 2), bBox.CenterPoint.Z);
            //90
            Viewpoint vp3 = new Viewpoint("Top_Viewpoint");
            vp3.Location = new Point3D(bBox.CenterPoint.X, bBox.CenterPoint.Y + mult * (-1 * bBox.SizeY / 2), bBox.CenterPoint.Z);
            //135
            Viewpoint vp4 = new Viewpoint("Top_Right_Viewpoint");
            vp4.Location = new Point3D(bBox.CenterPoint.X + mult * (bBox.SizeX / 2), bBox.CenterPoint.Y + mult * (-1 * bBox.SizeY / 2), bBox.CenterPoint.Z);
            //180
            Viewpoint vp5 = new Viewpoint("Right_Viewpoint");
            vp5.Location = new Point3D(bBox.CenterPoint.X + mult * (bBox.SizeX / 2), bBox.CenterPoint.Y, bBox.CenterPoint.Z);
            //225
            Viewpoint vp6 = new Viewpoint("Right_Bottom_Viewpoint");
            vp6.Location = new Point3D(bBox.CenterPoint.X + mult * (bBox.SizeX / 2), bBox.CenterPoint.Y + mult * (bBox.SizeY / 2), bBox.CenterPoint.Z);
            //270
            Viewpoint vp7 = new Viewpoint("Bottom_Viewpoint");
            vp7.Location = new Point3D(bBox.CenterPoint.X, bBox.CenterPoint.Y + mult * (bBox.SizeY / 2), bBox.CenterPoint.Z);
            // 315
            Viewpoint vp8 = new Viewpoint("Bottom_Left_Viewpoint");
            vp8.Location = new Point3D(bBox.CenterPoint.X + mult * (-1 * bBox.SizeX / 2), bBox.CenterPoint.Y + mult * (bBox.SizeY / 2), bBox.CenterPoint.Z);
            return new List<Viewpoint> { vp1, vp2, vp3, vp4, vp5, vp6, vp7, vp8 };
        }
    }
}
