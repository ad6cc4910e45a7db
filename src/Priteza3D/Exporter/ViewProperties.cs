namespace Priteza3D.Exporter
{
    /// <summary>One picture of the camera, or two side by side (left eye, right eye) for 3D glasses.</summary>
    public enum StereoscopicMode
    {
        None,
        StereoscopicMode3D
    }

    /// <summary>How a view adapter makes its pictures.</summary>
    public class ViewProperties
    {
        public StereoscopicMode StereoscopicMode { get; set; }
    }
}
