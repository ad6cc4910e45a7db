using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace EditCommands
{
    public class AD : Command
    {
        private readonly AccessorySet m_set;

        public AD(string name, AccessorySet set) : base(name)
        {
            m_set = set;
        }

        protected override Command Execute()
        {
            return Get.CurRoomObject == null ? null : new AK(m_set, Get.CurRoomObject).InvokeWithUndo(false);
        }
    }
}
