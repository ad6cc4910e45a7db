using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

namespace App.Movies
{
    public partial class MovieGenerator
    {
        private static Bitmap _lastFrame;
        private static Dictionary<AbstractChild, bool[]> _visibilityBefore;
        private static Camera _cameraBefore;

        /// <summary>
        /// Writes one frame per draw request, rendered from the animator's current camera at the
        /// writer's size. It does nothing once any of the three session fields has been nulled by
        /// RemoveTemporaryEvents.
        /// </summary>
        private static void OnFrameDrawing(object sender, EventArgs e)
        {
            if (_movieWriter == null || _videoCreator == null || _photoTeaseForVideo == null)
            {
                return;
            }
            _photoTeaseForVideo.Camera = _videoCreator.CameraProvider.Camera;
            Bitmap frame = _photoTeaseForVideo.GetBitmap(_movieWriter.Width, _movieWriter.Height);
            _movieWriter.WriteFrame(frame);
            CountFrameRendered++;
            FrameRenderedEventArgs args = new FrameRenderedEventArgs(frame);
            _processesFramesHandler?.Invoke(null, args);
            // The previous frame is disposed only after the handler has run, so a handler's
            // LastFrame stays valid until the next frame arrives.
            _lastFrame?.Dispose();
            _lastFrame = frame;
            // Setting the panel flag makes SaveMovie skip FinishMovie after the animation returns.
            if (args.Cancel)
            {
                if (_viewControl != null)
                {
                    _viewControl.imageGenerationIsCanceled = true;
                }
                _videoCreator?.EndAnimation();
            }
        }

        /// <summary>
        /// Each snapshot entry holds Visible at index 0 and Hidden at index 1; Hidden is false for
        /// items that are not room elements. A null level gives an empty snapshot.
        /// </summary>
        private static void SaveViewState(Level level)
        {
            _cameraBefore = Get.Camera?.Clone();
            _visibilityBefore = new Dictionary<AbstractChild, bool[]>();
            foreach (AbstractChild item in level?.GetAllItemsInTree() ?? new List<AbstractChild>())
            {
                _visibilityBefore[item] = new[] { item.Visible, (item as RoomElement)?.Hidden ?? false };
            }
        }

        private static void RestoreViewState()
        {
            if (_cameraBefore != null)
            {
                Get.Camera?.Assign(_cameraBefore);
                _cameraBefore = null;
            }
            if (_visibilityBefore == null)
            {
                return;
            }
            foreach (KeyValuePair<AbstractChild, bool[]> pair in _visibilityBefore)
            {
                RoomElement element = pair.Key as RoomElement;
                // Only items whose state changed are written back and invalidated, followed by a
                // single PerformUpdate.
                if (pair.Key.Visible != pair.Value[0] || (element != null && element.Hidden != pair.Value[1]))
                {
                    pair.Key.Visible = pair.Value[0];
                    if (element != null)
                    {
                        element.Hidden = pair.Value[1];
                    }
                    ChangeManager.Invalidate(pair.Key, ChangeAspect.Visible);
                }
            }
            // Cleared so that a repeated call restores nothing twice.
            _visibilityBefore = null;
            ChangeManager.PerformUpdate();
        }
    }
}
