/*
 * Static helpers that attach room objects, groups, apertures and new elements to connectors and to
 * the current room or level. Most placement methods end in Done, which invalidates the element's
 * location and runs ChangeManager.PerformUpdate at once. Angle-based placement converts a level
 * point and angle into the connector's frame, built from its base matrix and its parent's global
 * matrix. The other methods query the object's room for walls, ceiling, free sockets and sanitary
 * objects, or toggle element hiding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Framework.HiddenElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

public static class ConnectorPlacer
{
    public static void Prepare(RoomObject roomObject)
    {
        Room room = roomObject?.Room;
        if (room != null)
        {
            // An object without a room changes nothing.
            room.RoomObjects.Current = roomObject;
        }
    }

    public static bool IsNonRotatableObject(RoomObject roomObject)
    {
        // Only socket connectors make an object non-rotatable.
        return roomObject.Connector is SocketConnector;
    }

    public static void PlaceOnConnector(GroupObject group, AbstractConnector connector)
    {
        PlaceGroupObject(group, connector);
        Done(group);
    }

    // Puts the group's origin at point (level coordinates) with its X axis at angle degrees, on the connector's
    // support.
    public static void FinalizeAngleForGroupObject(GroupObject group, AbstractConnector connector, double angle, Point3D point)
    {
        group.Connector = SetGlobal(connector.Copy(), point, angle);
        Done(group);
    }

    // Moves the room object (its light follows it) to location (level coordinates), turned by angle degrees on the
    // connector.
    public static void AddLightToObject(RoomObject roomObject, AbstractConnector connector, double angle, Point3D location)
    {
        Matrix4D frame = GetFrame(connector);
        // The inverse frame maps the level point into connector coordinates. The angle is stored
        // as given, unlike SetGlobal, which subtracts the frame's heading.
        connector.Location = frame.Inverse.Transform(location);
        connector.RotationZ = angle;
        // The connector is assigned without copying, so the caller's instance becomes the
        // object's.
        roomObject.Connector = connector;
        Done(roomObject);
    }

    public static void AddLightToObject(RoomObject roomObject, AbstractConnector connector, List<RotateFlipStep> steps, double? rotationZ)
    {
        // Null or empty steps leave rotation and flip as they are; a null rotationZ keeps the
        // connector's rotation.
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
        // Copying keeps the group from sharing the caller's connector instance. Unlike the other
        // placement methods, this one doesn't run Done.
        group.Connector = connector.Copy();
        ChangeManager.Invalidate(group, ChangeAspect.Location);
    }

    public static void AddRoomElement(RoomElement element)
    {
        // With no current room, nothing is added.
        Room room = Get.CurRoom;
        if (room == null)
        {
            return;
        }
        room.AddElement(element);
        // A new room object or group also becomes current in its collection; other element kinds
        // are only added.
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

    public static void AddAperture(Aperture aperture, IAperturable owner, double distance, double mountingHeight)
    {
        Level level = Get.CurLevel;
        if (level == null)
        {
            return;
        }
        // The aperture gets its parameters, owner and geometry before it joins the level, and the
        // walls are updated only after it is in the list.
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

    public static List<RoomObject> GetAvailableSanitaryObjects()
    {
        List<RoomObject> result = Get.CurRoom?.RoomObjects.Where(o => o.SanitaryObject != null && !o.Hidden && o.Group == null).ToList();
        // Returns null rather than an empty list when there is no room or no match.
        return result != null && result.Count > 0 ? result : null;
    }

    public static void SelectItemForHiding(RoomElement element)
    {
        SelectItemForHiding(new List<RoomElement> { element });
    }

    public static void SelectItemForHiding(List<RoomElement> elements)
    {
        // Works as a toggle: if any element is hidden, all are shown; only when none is hidden are
        // all hidden. For example, [hidden, visible] shows both.
        bool hide = !elements.Any(element => element.Hidden);
        foreach (RoomElement element in elements.Distinct())
        {
            HiddenElementsManager.Instance.SetHidden(element, hide);
        }
    }

    public static bool ElementForConnectionFound(RoomObject roomObject)
    {
        Room room = roomObject.Room;
        // Requires a pin and at least one socket that fits it.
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

    public static DefaultConnector CreateFreeConnector(Matrix4D global)
    {
        Vector3D ortX = global.Transform(Vector3D.OrtX);
        // The location is the transformed origin; the rotation is the heading of the transformed X
        // axis in degrees, so an axis mapped to (0, 1) gives 90.
        return new DefaultConnector(global.Transform(Point3D.Zero)) { RotationZ = Math.Atan2(ortX.Y, ortX.X) * 180 / Math.PI };
    }

    private static Matrix4D GetFrame(AbstractConnector connector)
    {
        Matrix4D frame = connector.BaseMatrix;
        // The parent's global matrix is applied after the base matrix.
        return connector.Parent != null ? frame * connector.Parent.GlobalMatrix : frame;
    }

    private static AbstractConnector SetGlobal(AbstractConnector connector, Point3D point, double angle)
    {
        Matrix4D frame = GetFrame(connector);
        Vector3D ortX = frame.Transform(Vector3D.OrtX);
        connector.Location = frame.Inverse.Transform(point);
        // Subtracts the frame's own X heading so the result points at angle in level coordinates:
        // a frame at 30° and an angle of 90 give RotationZ 60.
        connector.RotationZ = angle - Math.Atan2(ortX.Y, ortX.X) * 180 / Math.PI;
        return connector;
    }

    private static void Done(RoomElement element)
    {
        ChangeManager.Invalidate(element, ChangeAspect.Location);
        ChangeManager.PerformUpdate();
    }
}
