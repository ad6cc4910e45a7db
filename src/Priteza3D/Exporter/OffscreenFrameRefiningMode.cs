/*
 * Ways to refine offscreen frames: either none or antialiased.
 */
namespace Priteza3D.Exporter
{
    public enum OffscreenFrameRefiningMode
    {
        None,

        Antialiased
    }
}
