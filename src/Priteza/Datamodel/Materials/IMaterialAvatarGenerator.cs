/*
 * An interface that declares no members.
 */
using System.Drawing;

namespace Priteza.Datamodel.Materials
{
    public interface IMaterialAvatarGenerator
    {
    }
}
