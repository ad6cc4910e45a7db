namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    /// <summary>An entry of the material library (a material or a brand folder).</summary>
    public interface IMaterialLibraryListItem
    {
        string Name { get; }
    }
}
