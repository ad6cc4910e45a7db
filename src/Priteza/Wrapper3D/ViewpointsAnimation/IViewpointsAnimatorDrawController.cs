/*
 * ViewpointsAnimator calls Draw after each camera move to show the new frame.
 */
namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    public interface IViewpointsAnimatorDrawController
    {
        void Draw();
    }
}
