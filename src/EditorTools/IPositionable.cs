/*
 * Declares a contract for objects with a 3D position that can be shifted by an offset on each axis
 * and that expose an owner, plus several enums naming options, stages, tool codes, kinds and
 * phases.
 */
using Priteza.Datamodel.Common;
using Priteza.Geom3D;

namespace EditorTools
{
    public interface IPositionable
    {
        Point3D GetPosition();
        void SetOffsetX(double value);
        void SetOffsetY(double value);
        void SetOffsetZ(double value);
        AbstractChild GetOwner();
        PlacementSettings Owner { get; }
    }
    /// <summary>
    /// Bit flags: First, Second and WhenWallRestr can be combined, with None meaning no bits set.
    /// </summary>
    [System.Flags]
    public enum Options
    {
        None = 0x0,
        First = 0x1,
        Second = 0x2,
        WhenWallRestr = 0x4
    }
    public enum Stage
    {
        Start, Middle, End, Normal, Transform
    }
    public enum Code
    {
        /// <summary>
        /// Members take sequential values from 0, so Slot0 to Slot9 are 0 to 9 and LowerA is 10.
        /// </summary>
        Slot0, Slot1, Slot2, Slot3, Slot4, Slot5, Slot6, Slot7, Slot8, Slot9,
        LowerA, UpperA, LowerB, UpperB, LowerC, UpperC, LowerD, UpperD, LowerE, UpperE, LowerF, UpperF, LowerG, UpperG,
        LowerH, UpperH, LowerI, UpperI, LowerJ, UpperJ, LowerK, UpperK, LowerL, UpperL, LowerM, UpperM,
        Empty, SelectRegionTool, MeasureTool, AddWallTool, EditOutlineTool, EditWindowDoorTool, EditFurnitureTool,
        AddFurnitureFromLibrary, MakeFurnitureFromRegionTool, CutWallByFurnitureTool
    }
    internal enum Kind
    {
        First, Second, F
    }
    public enum Phase
    {
        Idle, Running, Done, A, Move3D, Decoration, Texturing, TilingTool
    }
}
