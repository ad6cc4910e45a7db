/*
 * Per-view display settings; the stereoscopic mode defaults to None.
 */
namespace Priteza3D.Exporter
{
    public enum StereoscopicMode
    {
        None,
        StereoscopicMode3D
    }

    public class ViewProperties
    {
        public StereoscopicMode StereoscopicMode { get; set; }
    }
}
