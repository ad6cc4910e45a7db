/*
 * Pairs a level view adapter with a data model wrapper; CameraAnimation redraws the scene through
 * Adapter.
 */
using Priteza.Wrapper3D;
using Priteza3D.Exporter;

namespace CameraAnimations
{
    public static class AnimatedView
    {
        public class ViewpointSource
        {
            public ViewpointSource(LevelViewAdapter adapter, DataModelWrapper wrapper)
            {
                Adapter = adapter;
                Wrapper = wrapper;
            }

            public LevelViewAdapter Adapter { get; private set; }

            public DataModelWrapper Wrapper { get; private set; }
        }
    }
}
