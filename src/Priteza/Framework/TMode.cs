using Priteza.Framework.UI;

namespace Priteza.Framework
{
    /// <summary>Work-mode names used by the transform tools.</summary>
    public static class TMode
    {
        public const WorkModes s_LightMode = WorkModes.Light;
    }
}
