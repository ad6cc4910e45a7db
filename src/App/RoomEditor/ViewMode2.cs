/*
 * Two view modes numbered from 1, so default zero matches neither.
 */
namespace App.RoomEditor
{
    public enum ViewMode2
    {
        Primary = 1,
        Secondary = 2
    }
}
