/*
 * Video and preview both run through Fly. The only difference is that a preview waits for the
 * clock and pumps window messages after each frame. With fewer than two viewpoints there is no
 * curve to fly, and the base animator handles it. Every tween step copies the tween's camera into
 * the provider's camera and redraws. Finish is called as soon as tween.Start returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CameraAnimations;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    // The developers' animator: the camera flies without stopping along one smooth curve through all viewpoints (a
    // MultiPartTween), frameRate frames a second; a preview keeps the pace of the clock.
    public class DeveloperAnimator : ViewpointsAnimator
    {
        private readonly int frameRate;

        public DeveloperAnimator(Control view, int frameRate, ICameraForUpdateProvider cameraProvider)
            : base(cameraProvider)
        {
            // A frame rate below 1 becomes 1, which keeps the division in the preview wait finite.
            this.frameRate = Math.Max(1, frameRate);
        }

        public override void BeginAnimationForVideo()
        {
            Fly(false);
        }

        public override void BeginAnimationForVideoPreview()
        {
            Fly(true);
        }

        private void Fly(bool preview)
        {
            List<Viewpoint> path = Viewpoints.ToList();
            // A single viewpoint or none falls back to the base implementation of the matching
            // entry point.
            if (path.Count < 2)
            {
                if (preview)
                    base.BeginAnimationForVideoPreview();
                else
                    base.BeginAnimationForVideo();
                return;
            }
            // Any running animation is broken first, and only then is the started flag set.
            BreakAnimation();
            IsAnimationStarted = true;
            Stopwatch clock = Stopwatch.StartNew();
            int frame = 0;
            // The tween lasts at least 1 ms, even when ViewpointsSequenceDuration is zero or
            // negative.
            MultiPartTween tween = new MultiPartTween(TimeSpan.FromMilliseconds(Math.Max(1, ViewpointsSequenceDuration)), frameRate);
            tween.SetPathPoints(path).SetOrientations(path);
            tween.CameraStep = camera =>
            {
                CameraProvider.Camera.Assign(camera);
                DrawController?.Draw();
                if (preview)
                {
                    // Frame n is due n*1000/frameRate ms after the start. At 25 fps frame 10 is
                    // due at 400 ms, so a clock at 380 ms sleeps 20 ms. A frame that is late does
                    // not sleep, and no frames are dropped.
                    int wait = (int)(++frame * 1000.0 / frameRate - clock.ElapsedMilliseconds);
                    if (wait > 0)
                        Thread.Sleep(wait);
                    // Pumping messages lets the window repaint and lets cancel input reach the
                    // flags checked below.
                    Application.DoEvents();
                }
                // Stops the tween once the started flag is cleared or the time controller reports
                // a cancel.
                if (!IsAnimationStarted || (TimeController != null && TimeController.IsCanceled))
                    tween.Stop();
            };
            tween.Start();
            Finish();
        }
    }
}
