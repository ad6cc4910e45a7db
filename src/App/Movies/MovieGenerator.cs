/*
 * Renders a camera fly-through of a level along a list of viewpoints, either into a movie file or
 * as a frame-by-frame preview. SaveMovie and SaveMoviePreview follow the same setup: snapshot the
 * current camera and view state, embed an offscreen PickableView, force room objects and murals
 * visible, use the view adapter as the image provider, prepare the MovieWriter, then give a
 * viewpoint animator the draw and time controllers. All run state is kept in static fields, so
 * they describe one generation at a time. RemoveTemporaryEvents undoes the setup, unsubscribes the
 * handlers and restores the saved camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App.Encoding;
using App.RoomEditor;
using FFMPEG_Wrapper;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.ObjectShells;
using Priteza3D.Exporter;
using Priteza.Geom3D;

using Priteza.Wrapper3D;
using Priteza.Wrapper3D.ViewpointsAnimation;

namespace App.Movies
{
    public partial class MovieGenerator
    {
        /// <summary>
        /// Turns the animator's draw requests into the OnDrawing event; Draw only raises that
        /// event, so what is drawn depends entirely on the subscribers.
        /// </summary>
        class DrawController : IViewpointsAnimatorDrawController
        {
            public event EventHandler OnDrawing;

            /// <summary>
            /// Uruchamia zdarzenie rysowania
            /// </summary>
            private void FireDraw()
            {
                // With no subscribers the event is null, and Draw then does nothing.
                if (OnDrawing != null)
                    OnDrawing(this, System.EventArgs.Empty);
            }

            /// <summary>
            /// Rozpoczyna rysowanie
            /// </summary>
            public void Draw()
            {
                    FireDraw();
            }
        }

        /// <summary>
        /// Camera provider that forwards each view change of its own camera to an external exporter
        /// operation.
        /// </summary>
        class CameraUpdateProvider : ViewpointsAnimator.ICameraForUpdateProvider
        {
            private readonly Camera _camera;

            public Camera Camera
            {
                get { return _camera; }
            }

            public CameraUpdateProvider()
            {
                _camera = new Camera();
                // Subscribed once in the constructor, so every later view change of this camera
                // triggers the exporter update below.
                _camera.CameraViewChanged += _camera_CameraViewChanged;
            }

            void _camera_CameraViewChanged(object sender, EventArgs e)
            {
                // The operation is called by its signature string through OperationManager, and
                // the image provider argument is read from the static field at call time.
                Get.OperationManager.Execute("void MentalRayExporter::UpdatePhotoTuningCameraForVideoGeneration(ImageProvider imageProvider, Camera camera)", imageProvider, _camera);
            }
        }

        /// <summary>
        /// View adapter of the offscreen control. It acts as both the exporter and the image
        /// provider for frames, and it is cleared in RemoveTemporaryEvents.
        /// </summary>
        private static LevelViewAdapter _photoTeaseForVideo;    // adapter widoku i exportera
        /// <summary>
        /// When true, visibility updates and provider release go through OperationManager
        /// operations instead of the local adapter.
        /// </summary>
        private static bool _exporterIsExternal;                // zewnętrzny Komponent
        private static EventHandler<FrameRenderedEventArgs> _processesFramesHandler;
        /// <summary>
        /// Only the preview path sets this; it is invoked from PreviewAnimationEnded after the
        /// animator reports the end.
        /// </summary>
        private static EventHandler _animationEndedHandler;

        /// <summary>
        /// The current animator. A non-null value is what IsAnimationRunning and StopMovie check,
        /// and cleanup resets it to null.
        /// </summary>
        private static IViewpointsAnimator _videoCreator;
        private static IImageProvider imageProvider;
        private static MovieWriter _movieWriter;

        /// <summary>
        /// Its current room supplies the invisible-object lists that the viewpoint transition
        /// handlers compare.
        /// </summary>
        private static Level _activeLevel;
        /// <summary>
        /// The offscreen render control and the panel hosting it; cleanup removes the first from
        /// the second.
        /// </summary>
        private static PickableView _control;
        private static ParentPanel _viewControl;

        private static int FrameRate { get; set; }

        /// <summary>
        /// Liczba wyrenderowanych klatek.
        /// </summary>
        private static int CountFrameRendered { get; set; }

        /// <summary>
        /// Set when either requested dimension exceeds the exporter's maximum tile size.
        /// </summary>
        private static bool RenderFrameInTilingMode { get; set; }

        /// <summary>
        /// Generuje i zapisuje film.
        /// </summary>
        /// <returns></returns>
        public static bool SaveMovie(string fileName,
                                     int imageWidth, int imageHeight, int frameRate, FFMPEG_Wrapper.VideoCodec videoCodec, int videoBitRate,
                                     Level activeLevel,
                                     Viewpoint[] viewpoints,
                                     int viewpointsSequenceDuration,
                                     int viewpointStopDuration,
                                     ParentPanel ctrlForEmbeddingInForm,
                                     EventHandler<FrameRenderedEventArgs> processesFramesHandler,
                                     EventHandler animationEndedHandler,
                                     ViewProperties viewProperties,
                                     bool generate3DStereo,
                                     OffscreenFrameRefiningMode offscreenFrameRefiningMode,
                                     MovieWriter movieWriter)
        {
            // Stereo is rejected for this engine before any static state is touched, so this throw
            // needs no cleanup.
            if (RealTime3DExportersFactory.Instance.EngineType == RealTime3DEngines.PhotoTease && generate3DStereo)
            {
                throw new NotImplementedException("3D stereo is not implemented yet.");
            }
            

            // Static state is reset at the start of every run, so the frame count and tiling flag
            // from an earlier generation do not carry over.
            _processesFramesHandler = processesFramesHandler;
            _activeLevel = activeLevel;
            CountFrameRendered = 0;
            RenderFrameInTilingMode = false;

            FrameRate = frameRate;
            // Stereo frames hold both eyes side by side. For example, 1920x1080 with stereo gives
            // 3840x1080, and that size is passed to the provider and the writer.
            Size finalImageSize = new Size(generate3DStereo ? imageWidth * 2 : imageWidth, imageHeight);
            // The snapshot is taken before any object is forced visible, so it records the user's
            // own invisible set for restoring the view afterwards.
            Viewpoint viewpointInCurrentCamera = CreateViewpointInCurrentCamera();
            // Paired with RestoreViewState at the end of RemoveTemporaryEvents.
            SaveViewState(activeLevel);
            _viewControl = ctrlForEmbeddingInForm;
            try
            {
                _movieWriter = movieWriter;
                
                // The control must exist first, because the adapter configured next is taken from
                // it.
                _control = PrepareCtrl(ctrlForEmbeddingInForm, activeLevel, offscreenFrameRefiningMode);

                _photoTeaseForVideo = PreparePtsViewAdapter(_control, viewProperties, generate3DStereo);
                // Order matters here. Clearing Hidden first lets the next pass turn these objects
                // Visible, since that pass skips anything still marked Hidden.
                MakeHiddenObjectsVisible(viewpointInCurrentCamera);
                MakeAllRoomObjectsVisible();
                MakeHiddenMuralsVisible();

                ViewpointCameraProvider cameraForUpdateProvider = MakeCameraForUpdateProvider(_control);

                DrawingHost drawController = MakeDrawController(_photoTeaseForVideo, OnFrameDrawing);

                // Either dimension can trigger tiling. For example, 4000x2000 against a 2048x2048
                // limit tiles because of the width alone.
                if (imageWidth > _photoTeaseForVideo.Exporter.MaxSaveImageTileWidth || imageHeight > _photoTeaseForVideo.Exporter.MaxSaveImageTileHeight)
                {
                    RenderFrameInTilingMode = true;
                }

                imageProvider = _photoTeaseForVideo;

                // Generation starts before the writer is prepared, because Prepare receives this
                // provider.
                imageProvider.StartImageGeneration(finalImageSize.Width, finalImageSize.Height, null);

                // On failure the writer is ended and false is returned; the finally block still
                // runs RemoveTemporaryEvents.
                if (!_movieWriter.Prepare(ctrlForEmbeddingInForm,
                                          fileName,
                                          finalImageSize.Width,
                                          finalImageSize.Height,
                                          frameRate,
                                          videoCodec,
                                          videoBitRate,
                                          imageProvider))
                {
                    _movieWriter.EndProcedure();

                    return false;
                }



                // In developers mode the animator is also given the control and the frame rate.
                if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode)      // Animator ruchu kamery w (debug)
                {
                    _videoCreator = new DeveloperAnimator(_control, frameRate, cameraForUpdateProvider);
                }
                else                                        // Animator ruchu kamery w (release)
                {
                    _videoCreator = new ViewpointsAnimator(cameraForUpdateProvider);
                }
                
                // Transition handlers are attached before the animation begins, so the first
                // viewpoint already gets its invisible set applied.
                _videoCreator.LoadViewpoints(viewpoints);
                _videoCreator.BeforeReachingVP += MakeObjectsInvisibleAfterFlyingToNextViewpoint;
                _videoCreator.AfterReachingVP += MakeObjectsVisibleBeforeFlyingToNextViewpoint;
                _videoCreator.ShowFirstVP += MakeObjectsInvisibleWhenFirstViewpointSwitchesOn;
                // This static event subscription must be removed in RemoveTemporaryEvents, or
                // UpdateVisibility would keep firing after the run.
                Updator.VisibilityUpdate += UpdateVisibility;

                _videoCreator.DrawController = drawController;
                // The writer also serves as the animator's time controller.
                _videoCreator.TimeController = _movieWriter;
                _videoCreator.ViewpointsSequenceDuration = viewpointsSequenceDuration;
                _videoCreator.ViewpointStopDuration = viewpointStopDuration;

                // The movie is finalised right after this call returns unless the host panel
                // reports cancellation. A canceled run still ends the writer and raises the ended
                // handler.
                _videoCreator.BeginAnimationForVideo();

                if (!ctrlForEmbeddingInForm.imageGenerationIsCanceled)
                    _movieWriter.FinishMovie();

                
                _movieWriter.EndProcedure();
                animationEndedHandler?.Invoke(null, EventArgs.Empty);
            }
            catch (Exception Ex)
            {
                // On failure the writer is ended, the error is reported and the exception is
                // rethrown; cleanup still happens in finally.
                if (_movieWriter != null)
                    _movieWriter.EndProcedure();

                ErrorManager.Report("MoviGenerator::SaveMovie", "", Ex, "", true);
                throw;
            }
            finally
            {
                RemoveTemporaryEvents();
            }

            return true;
        }

        /// <summary>
        /// Prepares preview for every frame of the movie.
        /// </summary>
        /// <returns></returns>
        public static void SaveMoviePreview(int imageWidth, int imageHeight,
                                                      int frameRate,
                                                      Level activeLevel,
                                                      Viewpoint[] viewpoints,
                                                      int viewpointsSequenceDuration,
                                                      int viewpointStopDuration,
                                                      ParentPanel ctrlForEmbeddingInForm,
                                                      EventHandler<FrameRenderedEventArgs> processesFramesHandler,
                                                      EventHandler animationEndedHandler,
                                                      ViewProperties viewProperties,
                                                      bool generate3DStereo,
                                                      OffscreenFrameRefiningMode offscreenFrameRefiningMode,
                                                      MovieWriter movieWriter)
        {
            // Same stereo guard as SaveMovie. The setup otherwise mirrors it but has no finally
            // block, so cleanup is called explicitly on the failure exits.
            if( RealTime3DExportersFactory.Instance.EngineType == RealTime3DEngines.PhotoTease && generate3DStereo)
            {
                throw new NotImplementedException("3D stereo is not implemented yet.");
            }
            

            // Unlike SaveMovie, the ended handler is stored, because it is called later from
            // PreviewAnimationEnded.
            _processesFramesHandler = processesFramesHandler;
            _animationEndedHandler = animationEndedHandler;

            _activeLevel = activeLevel;
            _viewControl = ctrlForEmbeddingInForm;
            CountFrameRendered = 0;
            RenderFrameInTilingMode = false;

            FrameRate = frameRate;
            Size finalImageSize = new Size(generate3DStereo ? imageWidth * 2 : imageWidth, imageHeight);

            Viewpoint viewpointInCurrentCamera = CreateViewpointInCurrentCamera();
            SaveViewState(activeLevel);

            try     // Usuwa pozostałości po przerwanym renderingu playlisty.
            {
                // An animator left over from an interrupted earlier preview is broken off before
                // the static fields are overwritten.
                if (_videoCreator != null)
                {
                    _videoCreator.BreakAnimation();
                }
            
                _movieWriter = movieWriter;


                _control = PrepareCtrl(ctrlForEmbeddingInForm, activeLevel, offscreenFrameRefiningMode);

                _photoTeaseForVideo = PreparePtsViewAdapter(_control, viewProperties, generate3DStereo);
                MakeHiddenObjectsVisible(viewpointInCurrentCamera);
                MakeAllRoomObjectsVisible();
                MakeHiddenMuralsVisible();

                ViewpointCameraProvider cameraForUpdateProvider = MakeCameraForUpdateProvider(_control);

                DrawingHost drawController = MakeDrawController(_photoTeaseForVideo, OnFrameDrawing);

                if (imageWidth > _photoTeaseForVideo.Exporter.MaxSaveImageTileWidth || imageHeight > _photoTeaseForVideo.Exporter.MaxSaveImageTileHeight)
                {
                    RenderFrameInTilingMode = true;
                }

                imageProvider = _photoTeaseForVideo;
                
                imageProvider.StartImageGeneration(finalImageSize.Width, finalImageSize.Height, null);

                // The preview passes an empty file name, the MSR_Lossless codec and a bit rate of
                // 0 instead of any caller settings.
                if (!_movieWriter.Prepare(ctrlForEmbeddingInForm, string.Empty, finalImageSize.Width, finalImageSize.Height, frameRate, VideoCodec.MSR_Lossless, 0, imageProvider))
                {
                    _movieWriter.EndProcedure();
                    // There is no finally block here, so cleanup is called directly before
                    // returning.
                    RemoveTemporaryEvents();

                    return;
                }

                if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode)      // Animator ruchu kamery w (debug)
                {
                    _videoCreator = new DeveloperAnimator(_control, frameRate, cameraForUpdateProvider);
                }
                else                                        // Animator ruchu kamery w (release)
                {
                    _videoCreator = new ViewpointsAnimator(cameraForUpdateProvider);
                }

                _videoCreator.LoadViewpoints(viewpoints);
                _videoCreator.BeforeReachingVP += MakeObjectsInvisibleAfterFlyingToNextViewpoint;
                _videoCreator.AfterReachingVP += MakeObjectsVisibleBeforeFlyingToNextViewpoint;
                _videoCreator.ShowFirstVP += MakeObjectsInvisibleWhenFirstViewpointSwitchesOn;
                Updator.VisibilityUpdate += UpdateVisibility;
                // Only the preview path listens for AnimationEnded, and its cleanup runs from that
                // handler.
                _videoCreator.AnimationEnded += PreviewAnimationEnded;

                _videoCreator.DrawController = drawController;
                _videoCreator.TimeController = _movieWriter;
                _videoCreator.ViewpointsSequenceDuration = viewpointsSequenceDuration;
                _videoCreator.ViewpointStopDuration = viewpointStopDuration;

                // Cleanup is not done after this call; it is left to PreviewAnimationEnded.
                _videoCreator.BeginAnimationForVideoPreview();
            }
            catch (Exception Ex)
            {

                // The failure path breaks the animator, ends the writer passed in, cleans up,
                // reports and rethrows.
                if (_videoCreator != null)
                    _videoCreator.BreakAnimation();

                if(movieWriter != null)
                    movieWriter.EndProcedure();
                RemoveTemporaryEvents();

                ErrorManager.Report("MoviGenerator::SaveMovie", "", Ex, "", true);
                throw;
            }
        }

        /// <summary>
        /// Ends the animation visualization
        /// </summary>
        public static void StopMovie()
        {
            // Does nothing when no animator has been set up.
            if (_videoCreator != null)
                _videoCreator.EndAnimation();
        }

        /// <summary>
        /// Handles the end of the preview animator. It cleans up first, then notifies the caller's
        /// handler with the animator as sender.
        /// </summary>
        private static void PreviewAnimationEnded(object sender, EventArgs e)
        {
            RemoveTemporaryEvents();

            if( _animationEndedHandler != null)
                _animationEndedHandler?.Invoke(sender, e);
        }

        /// <summary>
        /// Uwalnia pamięć po zakończonym generowaniu materiału video
        /// usuwa zarejestrowane eventy oraz usuwa controlkę.
        /// </summary>
        private static void RemoveTemporaryEvents()
        {
            // Clears the hit tester list built by MakeObjectsInvisibleAfterFlyingToNextViewpoint.
            PickableView.HitTester.RoomElements = null;

            // The null checks through this method let it run after a setup that stopped partway,
            // for example when Prepare fails.
            imageProvider?.FinishImageGeneration();

            if (_videoCreator != null)
            {
                _videoCreator.BeforeReachingVP -= MakeObjectsInvisibleAfterFlyingToNextViewpoint;
                _videoCreator.AfterReachingVP -= MakeObjectsVisibleBeforeFlyingToNextViewpoint;
                _videoCreator.ShowFirstVP -= MakeObjectsInvisibleWhenFirstViewpointSwitchesOn;
            }
            Updator.VisibilityUpdate -= UpdateVisibility;

            if (_control != null)
            {
                if (_viewControl != null)
                {
                    // The control is detached from the host panel before it is released.
                    _viewControl.Controls.Remove(_control);
                }
                _control.Release();

                _control = null;
            }
            if (_exporterIsExternal)
            {
                // With an external exporter, the image provider is also released through its
                // operation.
                Get.OperationManager.Execute("void MentalRayExporter::ReleaseImageProvider(ImageProvider imageProvider)", imageProvider);
            }

            // Clearing these fields makes IsAnimationRunning report false and makes StopMovie do
            // nothing.
            _movieWriter = null;
            _videoCreator = null;
            _photoTeaseForVideo = null;
            imageProvider = null;
            _activeLevel = null;
            // Restores the state saved by SaveViewState, then activates a viewpoint built from the
            // resulting camera in the current room.
            RestoreViewState();
            Viewpoint viewpoint = CreateViewpointInCurrentCamera();

            Get.ExportManager.ActivateViewpoint(viewpoint, Get.CurRoom);
        }

        private static PickableView PrepareCtrl(ParentPanel ctrlForEmbeddingInForm, Level activeLevel, OffscreenFrameRefiningMode offscreenFrameRefiningMode)
        {
            // Places the control one pixel beyond the host panel's width and height, outside the
            // panel's visible area.
            PickableView control = new PickableView(false, true, false, false)
            {
                Name = "MoviGenerator",
                Dock = DockStyle.None,
                Location = new Point(ctrlForEmbeddingInForm.Width + 1, ctrlForEmbeddingInForm.Height + 1)
            };
            ctrlForEmbeddingInForm.Controls.Add(control);

            // Loads the level into the control before any frame is drawn, then sets the refining
            // mode on its exporter.
            control.Wrapper.ProcessLevel(activeLevel);

            control.Adapter.Exporter.OffscreenFrameRefiningMode = offscreenFrameRefiningMode;

            return control;
        }

        /// <summary>
        /// Turns on every current-room object that is off but not marked Hidden; objects still
        /// marked Hidden stay off.
        /// </summary>
        private static void MakeAllRoomObjectsVisible()
        {
            foreach (RoomElement roomElement in Get.CurRoom.RoomObjects)
            {
                if (!roomElement.Visible && !roomElement.Hidden)
                {
                    roomElement.Visible = true;
                }
            }
        }

        private static void MakeHiddenMuralsVisible()
        {
            // Murals follow the same rule, and each one turned on also turns on the edges its
            // shell returns for the StructureEx and StructureOut aspects.
            foreach (RoomElement mural in Get.CurRoom.Murals)
            {
                if (!mural.Visible && !mural.Hidden)
                {
                    mural.Visible = true;

                    // Each entry of Murals is cast to Mural to build its shell.
                    foreach (Edge edge in new MuralShell((Mural)mural).GetDependEdges(
                        ChangeAspect.StructureEx | ChangeAspect.StructureOut))
                    {
                        edge.Visible = true;
                    }
                }
            }
        }

        private static void MakeHiddenObjectsVisible(Viewpoint viewpoint)
        {
            // Clears the Hidden flag on room elements that the snapshot viewpoint lists as
            // invisible. Entries that are not RoomElement are skipped.
            foreach (object obj in viewpoint.GetInvisibleObjects(Get.CurRoom))
            {
                RoomElement ro = obj as RoomElement;
                if (ro != null && ro.Hidden)
                {
                    ro.Hidden = false;
                }
            }
        }

        private static Viewpoint CreateViewpointInCurrentCamera()
        {
            // Captures the global camera and the current level's invisible objects in an unnamed
            // viewpoint.
            Viewpoint viewpoint = new Viewpoint(string.Empty);
            viewpoint.Assign(Get.Camera);
            viewpoint.SaveInvisibleObjects(Get.CurLevel);
            return viewpoint;
        }

        /// <summary>
        /// Generuje eksporter.
        /// </summary>
        /// <returns></returns>
        private static LevelViewAdapter PreparePtsViewAdapter(PickableView control, ViewProperties viewProperties, bool generate3DStereo)
        {
            // Stereo sets the caller's properties object to 3D stereoscopic mode and turns off the
            // limited maximum image size. The properties are applied in both cases.
            LevelViewAdapter photoTeaseForVideo = control.Adapter;

            if (generate3DStereo)
            {
                viewProperties.StereoscopicMode = StereoscopicMode.StereoscopicMode3D;
                photoTeaseForVideo.UseLimitedMaxImageSize = false;
            }
            photoTeaseForVideo.Properties = viewProperties;

            return photoTeaseForVideo;
        }

        private static ViewpointCameraProvider MakeCameraForUpdateProvider(PickableView control)
        {
            return new ViewpointCameraProvider(control);
        }

        private static DrawingHost MakeDrawController(LevelViewAdapter photoTeaseForVideo, EventHandler eventHandler)
        {
            // Wraps the adapter's control and the adapter in a DrawingHost, then subscribes the
            // given handler to its OnDrawing event.
            DrawingHost drawController = new DrawingHost(_photoTeaseForVideo.Control, _photoTeaseForVideo);
            drawController.OnDrawing += eventHandler;
            return drawController;
        }

        public static bool IsAnimationRunning
        {
            get
            {
                // Returns false when no animator exists, otherwise the animator's own started
                // flag.
                if (_videoCreator == null)
                    return false;
                else
                    return _videoCreator.IsAnimationStarted;
            }
        }

        //
        // animation events

        private static void MakeObjectsVisibleBeforeFlyingToNextViewpoint(Viewpoint currentViewpoint, Viewpoint nextViewpoint)
        {
            // Runs on AfterReachingVP and shows objects invisible at the current viewpoint but not
            // at the next. For example, current {A,B} and next {B,C} leave {A}, so only A is
            // turned visible and B stays hidden through the flight.
            PickableView.HitTester.RoomElements = null;

            ArrayList invisibleAtCurrent = currentViewpoint.GetInvisibleObjects(_activeLevel.CurrentRoom);
            ArrayList invisibleAtNext = nextViewpoint.GetInvisibleObjects(_activeLevel.CurrentRoom);

            // Iterates backwards so that RemoveAt does not shift entries that are still to be
            // checked.
            for (int i = invisibleAtCurrent.Count - 1; i >= 0; i--)
            {
                if (invisibleAtNext.Contains(invisibleAtCurrent[i]))
                {
                    invisibleAtCurrent.RemoveAt(i);
                }
            }
            MakeObjectVisibleOrInvisibleAsTheirHiddenState(invisibleAtCurrent, true);
        }

        private static void MakeObjectsInvisibleAfterFlyingToNextViewpoint(Viewpoint viewpointFrom, Viewpoint viewpointTo)
        {
            // Runs on BeforeReachingVP and hides objects invisible at the target but not at the
            // source. With from {A,B} and to {B,C}, only C is hidden, yet the hit tester list gets
            // both B and C because it is filled before the removal.
            ArrayList invisibleAtFrom = viewpointFrom.GetInvisibleObjects(_activeLevel.CurrentRoom);
            ArrayList invisibleAtTo = viewpointTo.GetInvisibleObjects(_activeLevel.CurrentRoom);

            PickableView.HitTester.RoomElements = new List<RoomElement>();

            for (int i = invisibleAtTo.Count - 1; i >= 0; i--)
            {
                RoomElement re = invisibleAtTo[i] as RoomElement;
                if (re != null)
                {
                    PickableView.HitTester.RoomElements.Add(re);
                }

                if (invisibleAtFrom.Contains(invisibleAtTo[i]))
                {
                    invisibleAtTo.RemoveAt(i);
                }
            }

            MakeObjectVisibleOrInvisibleAsTheirHiddenState(invisibleAtTo, false);
        }

        private static void MakeObjectsInvisibleWhenFirstViewpointSwitchesOn(Viewpoint viewpointFrom)
        {
            // Runs on ShowFirstVP and hides the first viewpoint's whole invisible set, since there
            // is no earlier viewpoint to compare against.
            MakeObjectVisibleOrInvisibleAsTheirHiddenState(viewpointFrom.GetInvisibleObjects(_activeLevel.CurrentRoom), false);
        }

        private static void MakeObjectVisibleOrInvisibleAsTheirHiddenState(ArrayList objects, bool visible)
        {
            // Walls change only when the user setting allows hiding walls during animation;
            // ceilings and other room elements always follow the flag.
            bool hideWalls = Get.PritezaSettings.CurrentUserSettings.HideWallsDuringAnimation;

            foreach (object obj in objects)
            {
                if (obj is LevelCeil)
                {
                    // A ceiling entry toggles the ceiling of the whole current level, not a single
                    // object.
                    CeilingVisibility.SetVisibility(Get.CurLevel, visible);
                }
                else
                {
                    Wall wall = obj as Wall;
                    if (wall != null)
                    {
                        if (hideWalls)
                        {
                            WallVisibility.SetWallVisibility(wall, visible, null, false, null);
                        }
                    }
                    else
                    {
                        RoomElement roomElement = obj as RoomElement;
                        if (roomElement != null)
                        {
                            roomElement.Visible = visible;
                            // Each changed element is invalidated so that the FireUpdate below
                            // includes it.
                            Updator.Invalidate(roomElement);
                        }
                    }
                }
            }

            // Pumping messages before and after FireUpdate lets queued UI work run inside the
            // animator's callback.
            Application.DoEvents();
            Updator.FireUpdate();
            Application.DoEvents();
        }

        protected static void UpdateVisibility(ArrayList objects)
        {
            // Receives Updator visibility changes during a run and forwards them to whichever
            // exporter renders the frames. After cleanup the adapter is null, so nothing is
            // forwarded locally.
            if (_exporterIsExternal)
            {
                Get.OperationManager.Execute("void MentalRayExporter::UpdateVideoRenderingObjectsVisibility(ImageProvider imageProvider, ArrayList objects)", imageProvider, objects);
            }
            else
            {
                if (_photoTeaseForVideo != null)
                    _photoTeaseForVideo.CheckVisibility(objects);
            }
        }
    }

    /// <summary>
    /// Carries the last rendered frame, and the Cancel flag inherited from CancelEventArgs lets a
    /// handler request cancellation.
    /// </summary>
    public class FrameRenderedEventArgs : CancelEventArgs
    {
        public Bitmap LastFrame { get; private set; }

        public FrameRenderedEventArgs(Bitmap lastFrame)
        {
            LastFrame = lastFrame;
        }
    }
}
