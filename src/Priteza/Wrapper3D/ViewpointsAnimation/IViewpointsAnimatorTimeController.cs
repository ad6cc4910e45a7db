namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    /// <summary>The clock of a viewpoints animation: the time between two frames and whether to stop.</summary>
    public interface IViewpointsAnimatorTimeController
    {
        /// <summary>Milliseconds between two frames.</summary>
        double FrameDuration { get; }

        bool IsCanceled { get; }
    }
}
