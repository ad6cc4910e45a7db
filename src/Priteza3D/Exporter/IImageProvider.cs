namespace Priteza3D.Exporter
{
    /// <summary>Renders pictures off screen: a session of pictures of one size between Start and Finish.</summary>
    public interface IImageProvider
    {
        void StartImageGeneration(int width, int height, object options);

        void FinishImageGeneration();
    }
}
