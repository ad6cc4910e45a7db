using Priteza.Framework.UI;

namespace Priteza.Framework
{
    /// <summary>Short names of some work modes, as some callers compare <see cref="UIManager.WorkMode"/> with them.</summary>
    public static class WorkMode
    {
        public const WorkModes Viewer = WorkModes.Viewer;
        public const WorkModes UnionEdit = WorkModes.UnionEdit;
        public const WorkModes CeilingObjectEditor = WorkModes.CeilingObjectEditor;
    }
}
