/*
 * An empty sealed type that carries no data or behavior.
 */
namespace Priteza3D.Exporter
{
    public sealed class AsyncTaskInfo
    {
    }
}
