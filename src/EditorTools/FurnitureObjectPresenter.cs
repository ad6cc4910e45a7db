namespace EditorTools
{
    /// <summary>The kind of pick objects the transform tools listen for: furniture shown by the view.</summary>
    public class FurnitureObjectPresenter
    {
    }
}
