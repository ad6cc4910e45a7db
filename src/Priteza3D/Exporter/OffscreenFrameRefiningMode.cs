namespace Priteza3D.Exporter
{
    /// <summary>How an offscreen frame (a picture, a movie frame) is finished.</summary>
    public enum OffscreenFrameRefiningMode
    {
        /// <summary>Drawn as on screen.</summary>
        None,

        /// <summary>Edges smoothed (anti-aliased).</summary>
        Antialiased
    }
}
