namespace Priteza3D.Exporter
{
    /// <summary>Identifies one asynchronous task of the engine (an offscreen picture, a movie); tasks compare by reference.</summary>
    public sealed class AsyncTaskInfo
    {
    }
}
