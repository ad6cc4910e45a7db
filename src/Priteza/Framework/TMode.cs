using Priteza.Framework.UI;

namespace Priteza.Framework
{
    public static class TMode
    {
        public const WorkModes s_LightMode = WorkModes.Light;
    }
}
