/*
 * The three mounting choices stored in SanitaryObjectType.MountingType: floor, wall and
 * WallObsolete.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public enum MountingTypes
    {
        Floor,
        Wall,
        WallObsolete
    }
}
