namespace Snapping
{
    public sealed partial class FaceConnection
    {
        /// <summary>Adds a connection unless it is empty (its ends meet).</summary>
        private void AddConnection(SegmentConnection connection)
        {
            if (connection.Segment.Length > 0.5)
                Add(connection);
        }
    }
}
