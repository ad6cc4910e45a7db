/*
 * Declares an empty class with no members.
 */
namespace EditorTools
{
    public class FurnitureObjectPresenter
    {
    }
}
