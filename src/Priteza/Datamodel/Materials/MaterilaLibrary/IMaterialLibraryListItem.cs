/*
 * A material library list entry exposes only a Name.
 */
namespace Priteza.Datamodel.Materials.MaterilaLibrary
{
    public interface IMaterialLibraryListItem
    {
        string Name { get; }
    }
}
