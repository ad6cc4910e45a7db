/*
 * Adds a segment connection only when its segment is longer than 0.5.
 */
namespace Snapping
{
    public sealed partial class FaceConnection
    {
        private void AddConnection(SegmentConnection connection)
        {
            if (connection.Segment.Length > 0.5)
                Add(connection);
        }
    }
}
