using System.Collections.Generic;

namespace WPFControls.Utils.Debugging
{
    /// <summary>The providers of the state debugger (the debug window shows their controls and refreshes them).</summary>
    public sealed class StateDebugger
    {
        private readonly List<IDebugProvider> providers = new List<IDebugProvider>();

        public static StateDebugger Instance { get; } = new StateDebugger();

        public IList<IDebugProvider> Providers
        {
            get { return providers.AsReadOnly(); }
        }

        public bool ContainsProvider(IDebugProvider provider)
        {
            return providers.Contains(provider);
        }

        public void AddProvider(IDebugProvider provider)
        {
            if (provider != null && !providers.Contains(provider))
                providers.Add(provider);
        }

        public void RemoveProvider(IDebugProvider provider)
        {
            providers.Remove(provider);
        }

        /// <summary>Lets every provider refresh its data.</summary>
        public void UpdateAll()
        {
            foreach (IDebugProvider provider in providers.ToArray())
                provider.UpdateData();
        }
    }
}
