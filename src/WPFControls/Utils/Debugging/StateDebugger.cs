/*
 * A single shared registry of debug providers. Adding ignores null and any provider already
 * present by Equals, so each provider is held once.
 */
using System.Collections.Generic;

namespace WPFControls.Utils.Debugging
{
    public sealed class StateDebugger
    {
        private readonly List<IDebugProvider> providers = new List<IDebugProvider>();

        public static StateDebugger Instance { get; } = new StateDebugger();

        public bool ContainsProvider(IDebugProvider provider)
        {
            return providers.Contains(provider);
        }

        public void AddProvider(IDebugProvider provider)
        {
            if (provider != null && !providers.Contains(provider))
                providers.Add(provider);
        }
    }
}
