namespace Priteza.Framework.UI
{
    /// <summary>
    /// The program's work modes. The tiling-region modes (Room, WallAperture, WallSill, WallSubaperture,
    /// RoomCounterTop) and Light carry the values the tool manager switches on.
    /// </summary>
    public enum WorkModes
    {
        SELECT_WORK_MODE = 0,
        Sanitary = 1,
        Tiles3DView = 2,
        FurnitureViewOnlyMode = 3,
        Viewer = 4,
        UnionEdit = 5,
        CeilingObjectEditor = 6,
        FloorConstructor = 10,
        ConstructionConstructor = 11,
        FloorPlanGroupConstructor = 12,
        RegionConstructor = 13,
        FreeBorderRegionConstructor = 14,
        MirrorRegionConstructor = 15,
        ModuleSurfaceConstructor = 16,
        MuralConstructor = 17,
        PlumePipeConstructor = 18,
        RoomObjectConstructor = 19,
        CONSTRUCT_ROOM = 30,
        ROOM_OBJECT_PLACEMENT = 31,
        ROOM_OBJECT_MOVEMENT = 32,
        ROOM_OBJECT_ROTATION = 33,
        ROOM_OBJECT_SCALING = 34,
        EDIT_ROOM_OBJECTS_WITH_GIZMOS = 35,
        GROUP_MOVEMENT = 36,
        GROUP_ROTATION = 37,
        MURAL_MOVEMENT = 38,
        MURAL_APERTURE_PLACEMENT = 39,
        EDIT_ROOM_MURAL_EDGES = 40,
        LIGHT_PLACEMENT = 41,
        SPOTLIGHT_PLACEMENT = 42,
        THREE_D_PLACEMENT = 43,
        Room = 128,
        WallAperture = 16384,
        WallSill = 32768,
        WallSubaperture = 32769,
        Light = 262144,
        RoomCounterTop = 16777216
    }
}
