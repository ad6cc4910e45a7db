/*
 * Contract for starting and then finishing image generation at a given pixel size.
 */
namespace Priteza3D.Exporter
{
    public interface IImageProvider
    {
        void StartImageGeneration(int width, int height, object options);

        void FinishImageGeneration();
    }
}
