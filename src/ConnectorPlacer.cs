using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Framework.HiddenElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

/// <summary>Puts room elements onto connectors: the commits of the placing tools and the 3D view's show/connect commands.</summary>
public static class ConnectorPlacer
{
    /// <summary>Makes the room object whose light is to be moved the current one (the tool moves the object with its light).</summary>
    public static void Prepare(RoomObject roomObject)
    {
        Room room = roomObject?.Room;
        if (room != null)
        {
            room.RoomObjects.Current = roomObject;
        }
    }

    /// <summary>Objects plugged into a socket cannot be turned or moved freely.</summary>
    public static bool IsNonRotatableObject(RoomObject roomObject)
    {
        return roomObject.Connector is SocketConnector;
    }

    public static void PlaceOnConnector(GroupObject group, AbstractConnector connector)
    {
        PlaceGroupObject(group, connector);
        Done(group);
    }

    /// <summary>Puts the group's origin at <paramref name="point"/> (level coordinates) with its X axis at <paramref name="angle"/> degrees, on the connector's support.</summary>
    public static void FinalizeAngleForGroupObject(GroupObject group, AbstractConnector connector, double angle, Point3D point)
    {
        group.Connector = SetGlobal(connector.Copy(), point, angle);
        Done(group);
    }

    /// <summary>Moves the room object (its light follows it) to <paramref name="location"/> (level coordinates), turned by <paramref name="angle"/> degrees on the connector.</summary>
    public static void AddLightToObject(RoomObject roomObject, AbstractConnector connector, double angle, Point3D location)
    {
        Matrix4D frame = GetFrame(connector);
        connector.Location = frame.Inverse.Transform(location);
        connector.RotationZ = angle;
        roomObject.Connector = connector;
        Done(roomObject);
    }

    /// <summary>Moves the room object onto the connector, applying the turns and flips made meanwhile (and the rotation, if given).</summary>
    public static void AddLightToObject(RoomObject roomObject, AbstractConnector connector, List<RotateFlipStep> steps, double? rotationZ)
    {
        if (steps != null && steps.Count > 0)
        {
            roomObject.SetRotateFlip(steps);
            ChangeManager.Invalidate(roomObject, ChangeAspect.Geometry);
        }
        if (rotationZ.HasValue)
        {
            connector.RotationZ = rotationZ.Value;
        }
        roomObject.Connector = connector;
        Done(roomObject);
    }

    public static void PlaceGroupObject(GroupObject group, AbstractConnector connector)
    {
        group.Connector = connector.Copy();
        ChangeManager.Invalidate(group, ChangeAspect.Location);
    }

    /// <summary>Adds a new element to the current room and makes it current.</summary>
    public static void AddRoomElement(RoomElement element)
    {
        Room room = Get.CurRoom;
        if (room == null)
        {
            return;
        }
        room.AddElement(element);
        if (element is RoomObject roomObject)
        {
            room.RoomObjects.Current = roomObject;
        }
        else if (element is GroupObject group)
        {
            room.GroupObjects.Current = group;
        }
        ChangeManager.Invalidate(room, ChangeAspect.Structure);
        Done(element);
    }

    /// <summary>Puts a new aperture into <paramref name="owner"/> at <paramref name="distance"/> along it and <paramref name="mountingHeight"/>, and makes it current.</summary>
    public static void AddAperture(Aperture aperture, IAperturable owner, double distance, double mountingHeight)
    {
        Level level = Get.CurLevel;
        if (level == null)
        {
            return;
        }
        aperture.SetForcedParams(null, null);
        aperture.Distance = distance;
        aperture.MountingHeight = mountingHeight;
        aperture.SetOwner(owner);
        aperture.ConstructGeometry();
        level.Apertures.Add(aperture);
        level.Apertures.Current = aperture;
        level.UpdateWalls();
        ChangeManager.Invalidate(owner, ChangeAspect.Structure);
        Done(aperture);
    }

    /// <summary>The sanitary objects of the current room an accessory set can be applied to (null if none).</summary>
    public static List<RoomObject> __n5feceb66ffc86f38d952786c()
    {
        List<RoomObject> result = Get.CurRoom?.RoomObjects.Where(o => o.SanitaryObject != null && !o.Hidden && o.Group == null).ToList();
        return result != null && result.Count > 0 ? result : null;
    }

    /// <summary>Hides the elements, or shows them again when one of them is hidden.</summary>
    public static void SelectItemForHiding(RoomElement element)
    {
        SelectItemForHiding(new List<RoomElement> { element });
    }

    public static void SelectItemForHiding(List<RoomElement> elements)
    {
        bool hide = !elements.Any(element => element.Hidden);
        foreach (RoomElement element in elements.Distinct())
        {
            HiddenElementsManager.Instance.SetHidden(element, hide);
        }
    }

    /// <summary>True when the room has a free socket the object's pin fits.</summary>
    public static bool ElementForConnectionFound(RoomObject roomObject)
    {
        Room room = roomObject.Room;
        return room != null && roomObject.Pin != null && ConnectorUtil.GetAvailableSockets(room, roomObject.Pin).Count > 0;
    }

    public static bool FloorHasWalls(RoomObject roomObject)
    {
        Room room = roomObject.Room;
        return room != null && room.Walls.Count > 0;
    }

    public static bool FloorHasCeiling(RoomObject roomObject)
    {
        return roomObject.Room?.Ceil != null;
    }

    /// <summary>A connector in level coordinates holding an element where <paramref name="global"/> puts it (origin and turn about Z).</summary>
    public static DefaultConnector CreateFreeConnector(Matrix4D global)
    {
        Vector3D ortX = global.Transform(Vector3D.OrtX);
        return new DefaultConnector(global.Transform(Point3D.Zero)) { RotationZ = Math.Atan2(ortX.Y, ortX.X) * 180 / Math.PI };
    }

    /// <summary>The connector's frame without its location and rotation, in level coordinates.</summary>
    private static Matrix4D GetFrame(AbstractConnector connector)
    {
        Matrix4D frame = connector.BaseMatrix;
        return connector.Parent != null ? frame * connector.Parent.GlobalMatrix : frame;
    }

    private static AbstractConnector SetGlobal(AbstractConnector connector, Point3D point, double angle)
    {
        Matrix4D frame = GetFrame(connector);
        Vector3D ortX = frame.Transform(Vector3D.OrtX);
        connector.Location = frame.Inverse.Transform(point);
        connector.RotationZ = angle - Math.Atan2(ortX.Y, ortX.X) * 180 / Math.PI;
        return connector;
    }

    private static void Done(RoomElement element)
    {
        ChangeManager.Invalidate(element, ChangeAspect.Location);
        ChangeManager.PerformUpdate();
    }
}
