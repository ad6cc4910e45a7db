/*
 * Plays a viewpoint collection as a chain of ViewpointTransition segments, each started from the
 * previous one's end callback and sharing one queue of remaining viewpoints. When looping, each
 * departed viewpoint is appended again, so the chain never runs out.
 */
using System;
using System.Collections.Generic;
using Priteza.Framework.UI.AnimationEvents;
using Priteza.Geom3D;
using Priteza.Datamodel.Viewpoints;
using Priteza3D.Exporter;

namespace CameraAnimations
{
    public class SegmentedViewpointAnimation : CameraAnimation
    {
        private TimeSpan startDuration;
        
        public SegmentedViewpointAnimation(AnimatedView.ViewpointSource view, TimeSpan duration, ViewpointCollection vpColl, bool continousLoop) : base(view, duration, vpColl, continousLoop)
        {
            // Each segment lasts half the given duration, so 4 s gives 2 s segments; the other
            // constructor leaves this at zero.
            startDuration = TimeSpan.FromMilliseconds(Duration.TotalMilliseconds / 2);        
        }
       
        public SegmentedViewpointAnimation(AnimatedView.ViewpointSource view, ViewpointCollection vpColl, bool continousLoop) : base(view, 0, vpColl, continousLoop)
        {
            
        }

        public override void Start()
        {
            Queue<Viewpoint> queue = new Queue<Viewpoint>(Viewpoints);
            if (queue.Count > 0)
            {
                // The first segment goes from the first viewpoint to itself. With A, B, C and no
                // loop, the segments run A to A, A to B, then B to C, after which AnimationEnded
                // fires.
                DoPathStep(queue.Peek(), queue.Peek(), queue);
            }
            base.Start();
        }

        private void DoPathStep(Viewpoint vp1, Viewpoint vp2, Queue<Viewpoint> queue)
        {
            new ViewpointTransition(startDuration, this).SetViewpoints(vp1, vp2)
            .ChangeEffectAnimationEnded(new Action(delegate ()
             {
                 if (queue.Count >= 2)
                 {
                     Viewpoint viewpoint = queue.Dequeue();
                     Viewpoint viewpoint2 = queue.Peek();
                     if (this.ContinousLoop)
                     {
                         queue.Enqueue(viewpoint);
                     }
                     this.DoPathStep(viewpoint, viewpoint2 , queue);
                 }
                 else if (this.AnimationEnded != null)
                 {
                     this.AnimationEnded(this, new EventArgs());
                 }
             })).Start();
        }

        protected override void RefreshScene()
        {
            View.Adapter.DrawScene(false);
        }


    }
}
