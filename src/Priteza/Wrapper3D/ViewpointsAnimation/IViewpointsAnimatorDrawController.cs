namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    /// <summary>Draws one frame of a viewpoints animation (after the camera moved).</summary>
    public interface IViewpointsAnimatorDrawController
    {
        void Draw();
    }
}
