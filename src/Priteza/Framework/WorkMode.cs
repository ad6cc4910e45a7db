using Priteza.Framework.UI;

namespace Priteza.Framework
{
    public static class WorkMode
    {
        public const WorkModes Viewer = WorkModes.Viewer;
        public const WorkModes UnionEdit = WorkModes.UnionEdit;
        public const WorkModes CeilingObjectEditor = WorkModes.CeilingObjectEditor;
    }
}
