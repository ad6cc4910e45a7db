using System.Windows.Controls;

namespace WPFControls.Utils.Debugging
{
    /// <summary>When the debug window asks a provider to refresh its data.</summary>
    public enum UpdateInitiateType
    {
        Manual,
        Timer,
        OnChange
    }

    /// <summary>A page of the state debugger: a control showing some inner state of the program.</summary>
    public interface IDebugProvider
    {
        UpdateInitiateType UpdateInitiateType { get; }

        string Header { get; }

        UserControl GetControl();

        void UpdateData();
    }
}
