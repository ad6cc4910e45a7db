/*
 * Decides which placed room objects need special sanitary handling, and applies the matching
 * variation change to them. Each test reads the IDM data of an object's sanitary part: its base
 * type, equipment list, type key class and order number. IsSpecialSanitaryObject and
 * ApplySanitaryVariations test the same nine categories, so an object reported as special is one
 * for which ApplySanitaryVariations invokes a command. The proxy variants first unwrap
 * OriginalObject. FindAdjacentSanitaryObject scans the current room for objects overlapping a
 * bounding box, replaces some hits with the wallboard of their group, and then picks one candidate
 * by width, appliance class and equipment rules.
 */
using System.Collections.Generic;
using System.Linq;
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom3D.Objects3d;

namespace PlaceTools
{
    /// <summary>
    /// Holds no state and all members are static; only FindAdjacentSanitaryObject reads the current
    /// room, through Get.CurRoom.
    /// </summary>
    public class SanitaryObjectRules
    {
        /// <summary>
        /// The proxy's OriginalObject is cast to RoomObject; when it is some other type the cast
        /// yields null and the result is false.
        /// </summary>
        public static bool IsSpecialProxyObject(RoomObjectBase sender)
        {
            return IsSpecialSanitaryObject(sender.OriginalObject as RoomObject);
        }

        /// <summary>
        /// Returns true for sinks, dishwashers, ovens carrying any of the listed equipment sets,
        /// cabinet objects whose order number is fvq, cabinet-class and furniture-class objects,
        /// and panel-class wallboards. A null sender, a missing sanitary part or a missing IDM
        /// object each give false.
        /// </summary>
        public static bool IsSpecialSanitaryObject(RoomObject? sender)
        {
            IDMObjectData? idmData = sender?.SanitaryObject?.GetIDMObjectData();

            // Past this guard both idmData and its IDMObject are non-null, which is why the
            // IsCabinet test below can dereference them without null checks.
            if (idmData?.IDMObject == null)
            {
                return false;
            }

            bool IsSink = idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Sink;
            bool IsDishWasher = idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Dishwasher;
            // The three oven flags are independent. An oven carrying both Sundry and Grill sets
            // two of them, which changes nothing here, because only whether any flag is true
            // matters.
            bool IsSousVide = idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Oven && idmData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                {
                    IDMEquipmentTypes.SteamOvenWithLiquidTanks, IDMEquipmentTypes.Sundry
                }
            );
            bool IsBakeOvenSteam = idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Oven && idmData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                {
                    IDMEquipmentTypes.BakeOven, IDMEquipmentTypes.Grill
                }
            );
            bool IsBakeOvenMicro = idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Oven && idmData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                {
                    IDMEquipmentTypes.SteamOven
                }
            );

            // ToLower makes the order-number match case-insensitive, so FVQ and Fvq both qualify;
            // a null order number gives false.
            bool IsCubeUmbauset = idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.CabinetObject && idmData.OrderNumber?.ToLower() == "fvq";
            bool IsCabinet = idmData.IDMObject.TypeKeyClass == IDMTypeKeyClass.Cabinet;

            bool IsTypeKeyClassWallboard = idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Wallboard && idmData.IDMObject?.TypeKeyClass == IDMTypeKeyClass.Panel;
            bool IsTypeKeyClassFurniture = idmData?.IDMObject?.TypeKeyClass == IDMTypeKeyClass.Furniture;

            bool isIDMObjectSent =
            IsSousVide
            || IsBakeOvenSteam
            || IsCubeUmbauset
            || IsCabinet
            || IsTypeKeyClassWallboard
            || IsTypeKeyClassFurniture
            || IsBakeOvenMicro
            || IsDishWasher
            || IsSink;

            return idmData != null && isIDMObjectSent;
        }

        /// <summary>
        /// Returns null when the sender has no IDM data or nothing qualifies. Qualifying objects
        /// are collected in roomObjects, and replacementObject holds the most recent hit; when
        /// there is more than one candidate, the ranking loop below replaces that choice.
        /// </summary>
        public static RoomObject? FindAdjacentSanitaryObject(RoomObject? sender, BoundingBox boundingBox)
        {
            RoomObject? replacementObject = null;
            IDMObjectData? senderIdmData = sender?.SanitaryObject?.GetIDMObjectData();
            List<RoomObject>? roomObjects = new List<RoomObject>();

            if (senderIdmData != null)
            {
                // Iterates a copy of the room's object list. The sender is not skipped, so it can
                // match itself if it overlaps the box and falls into one of the branches below.
                foreach (RoomObject? item in new List<RoomObject>(Get.CurRoom.RoomObjects))
                {
                    IDMObjectData? idmObjectData = item?.SanitaryObject?.GetIDMObjectData();
                    if (idmObjectData != null)
                    {
                        // This branch tests the sender, not the item. For a dishwasher sender the
                        // other branches are therefore never reached: only intersecting sinks and
                        // dishwashers are considered, and each one is replaced by the wallboard of
                        // its group.
                        if (senderIdmData.IDMObject.BaseType == IDMTypeKeys.Dishwasher)
                        {
                            if ((idmObjectData.IDMObject.BaseType == IDMTypeKeys.Sink ||
                                 idmObjectData.IDMObject.BaseType == IDMTypeKeys.Dishwasher) &&
                                item.GetBoundingBox().Intersects(boundingBox))
                            {
                                RoomObject? foundItem = null;
                                // Only the first group that contains the item is searched. An item
                                // in no group, or in a group without a wallboard, yields null.
                                foreach (GroupObject? group in Get.CurRoom.GroupObjects)
                                {
                                    if (group.RoomObjects.Contains(item))
                                    {
                                        foundItem = group.RoomObjects.Where(i => i.SanitaryObject?.GetIDMObjectData()?.IDMObject?.BaseType == IDMTypeKeys.Wallboard).FirstOrDefault();
                                        break;
                                    }
                                }

                                // A miss keeps the previous hit instead of clearing it.
                                replacementObject = foundItem ?? replacementObject;

                                if (foundItem != null)
                                {
                                    roomObjects.Add(foundItem);
                                }
                            }
                        }
                        else if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.Wallboard)
                        {
                            // Wallboard, furniture and cabinet items qualify directly by box
                            // intersection and become the current hit themselves.
                            if (item.GetBoundingBox().Intersects(boundingBox))
                            {
                                replacementObject = item;
                                roomObjects.Add(item);
                            }
                        }
                        else if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.Furniture)
                        {
                            if (item.GetBoundingBox().Intersects(boundingBox))
                            {
                                replacementObject = item;
                                roomObjects.Add(item);
                            }
                        }
                        else if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.Cabinet)
                        {
                            if (item.GetBoundingBox().Intersects(boundingBox))
                            {
                                replacementObject = item;
                                roomObjects.Add(item);
                            }
                        }
                        else if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.Worktop)
                        {
                            bool foundItemIntersects = item.GetBoundingBox().Intersects(boundingBox);

                            // A worktop whose box misses still counts when its ground outline
                            // contains the centre of the box, projected onto the XY plane.
                            if (!foundItemIntersects && item.GetShapeOnGround() != null)
                            {
                                foundItemIntersects = item.GetShapeOnGround().Contains(boundingBox.CenterPoint.ToPointXY());
                            }

                            if (foundItemIntersects)
                            {
                                // As in the dishwasher branch, the worktop itself is never a
                                // candidate; the wallboard of its group is.
                                RoomObject? foundItem = null;
                                foreach (GroupObject? group in Get.CurRoom.GroupObjects)
                                {
                                    if (group.RoomObjects.Contains(item))
                                    {
                                        foundItem = group.RoomObjects.Where(i => i.SanitaryObject?.GetIDMObjectData()?.IDMObject?.BaseType == IDMTypeKeys.Wallboard).FirstOrDefault();
                                        break;
                                    }
                                }

                                if (foundItem != null)
                                {
                                    roomObjects.Add(foundItem);
                                }

                                replacementObject = foundItem ?? replacementObject;
                            }
                        }
                    }
                }
            }

            // With a single candidate, replacementObject already holds it. With several, found
            // starts as the last hit and each candidate is tested against it. The rules run in
            // order, and within one pass a later rule overrides an earlier one.
            if (roomObjects.Count > 1) // Find best match for element loaded from IDM
            {
                RoomObject? found = replacementObject;

                foreach (RoomObject? rObject in roomObjects)
                {
                    RoomObject? foundItem = found;

                    // The wider object wins. For example, if found is 60 wide and the candidate is
                    // 90 wide, the candidate becomes found; equal widths keep the current one.
                    if (found != null && rObject.Width > found.Width)
                    {
                        foundItem = rObject;
                    }

                    // An appliance-class candidate replaces a found that is not of that class,
                    // regardless of width.
                    if (rObject.SanitaryObject!.GetIDMObjectData().IDMObject.TypeKeyClass == IDMTypeKeyClass.Appliance && found?.SanitaryObject?.GetIDMObjectData()?.IDMObject?.TypeKeyClass != IDMTypeKeyClass.Appliance)
                    {
                        foundItem = rObject;
                    }

                    // For a sink sender, a candidate with a microwave wins. The next rule keeps a
                    // found that has a microwave against a candidate without one, and so undoes
                    // any width or appliance switch made above.
                    if (senderIdmData.IDMObject.BaseType == IDMTypeKeys.Sink && rObject.SanitaryObject.GetIDMObjectData().IDMObject.HasEquipment(IDMEquipmentTypes.Microwave))
                    {
                        foundItem = rObject;
                    }

                    if (senderIdmData.IDMObject.BaseType == IDMTypeKeys.Sink && !rObject.SanitaryObject.GetIDMObjectData().IDMObject.HasEquipment(IDMEquipmentTypes.Microwave) && found?.SanitaryObject?.GetIDMObjectData()?.IDMObject?.HasEquipment(IDMEquipmentTypes.Microwave) == true)
                    {
                        foundItem = found;
                    }

                    // Oven senders use the same take-or-keep pattern for each equipment set: a
                    // candidate sharing the sender's set wins, and a found that already has the
                    // set is kept against a candidate that lacks it. An oven with several sets
                    // runs every matching block, so the last matching block decides.
                    if (senderIdmData.IDMObject.BaseType == IDMTypeKeys.Oven && senderIdmData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                        {
                            IDMEquipmentTypes.SteamOvenWithLiquidTanks, IDMEquipmentTypes.Sundry
                        }
                    ))
                    {
                        if (rObject.SanitaryObject!.GetIDMObjectData().IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                            {
                                IDMEquipmentTypes.SteamOvenWithLiquidTanks, IDMEquipmentTypes.Sundry
                            }
                        ))
                        {
                            foundItem = rObject;
                        }
                    }

                    if (senderIdmData.IDMObject.BaseType == IDMTypeKeys.Oven && senderIdmData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                        {
                            IDMEquipmentTypes.SteamOvenWithLiquidTanks, IDMEquipmentTypes.Sundry
                        }
                    ))
                    {
                        if (!rObject.SanitaryObject!.GetIDMObjectData().IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                            {
                                IDMEquipmentTypes.SteamOvenWithLiquidTanks, IDMEquipmentTypes.Sundry
                            }
                        ))
                        {
                            if (found?.SanitaryObject?.GetIDMObjectData()?.IDMObject?.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                                {
                                    IDMEquipmentTypes.SteamOvenWithLiquidTanks, IDMEquipmentTypes.Sundry
                                }
                            ) == true)
                            {
                                foundItem = found;
                            }
                        }
                    }

                    if (senderIdmData.IDMObject.BaseType == IDMTypeKeys.Oven && senderIdmData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                    {
                        IDMEquipmentTypes.BakeOven, IDMEquipmentTypes.Grill
                        }
                    ))
                    {
                        if (rObject.SanitaryObject!.GetIDMObjectData().IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                            {
                                IDMEquipmentTypes.BakeOven, IDMEquipmentTypes.Grill
                            }
                        ))
                        {
                            foundItem = rObject;
                        }
                    }

                    if (senderIdmData.IDMObject.BaseType == IDMTypeKeys.Oven && senderIdmData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                        {
                            IDMEquipmentTypes.BakeOven, IDMEquipmentTypes.Grill
                        }
                    ))
                    {
                        if (!rObject.SanitaryObject!.GetIDMObjectData().IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                            {
                                IDMEquipmentTypes.BakeOven, IDMEquipmentTypes.Grill
                            }
                        ))
                        {
                            if (found?.SanitaryObject?.GetIDMObjectData()?.IDMObject?.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                                {
                                    IDMEquipmentTypes.BakeOven, IDMEquipmentTypes.Grill
                                }
                            ) == true)
                            {
                                foundItem = found;
                            }
                        }
                    }

                    // The steam-oven set has only the take rule and no keep rule. A found with
                    // SteamOven can therefore still be replaced by a wider or appliance-class
                    // candidate that lacks it.
                    if (senderIdmData.IDMObject.BaseType == IDMTypeKeys.Oven && senderIdmData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                    {
                        IDMEquipmentTypes.SteamOven
                        }
                    ))
                    {
                        if (rObject.SanitaryObject!.GetIDMObjectData().IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                            {
                                IDMEquipmentTypes.SteamOven
                            }
                        ))
                        {
                            foundItem = rObject;
                        }
                    }

                    // found carries over to the next iteration, so the outcome can depend on the
                    // order of the room's object list.
                    found = foundItem;
                }

                replacementObject = found;
            }

            return replacementObject;
        }

        /// <summary>
        /// Unwraps the proxy the same way IsSpecialProxyObject does, and passes the proxy's own
        /// connector through for the connector-variation fallback.
        /// </summary>
        public static void ApplyProxyVariations(RoomObject room, RoomObjectBase geometry)
        {
            IDMObjectData? idmData = (geometry.OriginalObject as RoomObject)?.SanitaryObject?.GetIDMObjectData();
            ApplySanitaryVariations(room, idmData, geometry.Connector);
        }

        /// <summary>
        /// Invokes at most one command: the first whose test matches, checked in the order sink,
        /// dishwasher, the three oven equipment sets, then the connector fallback. An oven carrying
        /// both SteamOvenWithLiquidTanks and Grill therefore gets the dual-equipment command. With
        /// null idmData every test is false and nothing runs.
        /// </summary>
        public static void ApplySanitaryVariations(RoomObject room, IDMObjectData? idmData, AbstractConnector? connector)
        {
            bool IsCubeUmbauset = idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.CabinetObject && idmData?.OrderNumber?.ToLower() == "fvq";
            bool IsCabinet = idmData?.IDMObject?.TypeKeyClass == IDMTypeKeyClass.Cabinet;

            bool IsTypeKeyClassWallboard = idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Wallboard && idmData.IDMObject?.TypeKeyClass == IDMTypeKeyClass.Panel;
            bool IsTypeKeyClassFurniture = idmData?.IDMObject?.TypeKeyClass == IDMTypeKeyClass.Furniture;

            if (idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Sink)
            {
                // The command is built and invoked at once; the return keeps later tests from
                // issuing a second variation command for the same object.
                new ChangeSinkVariationsCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, room, idmData, null).Invoke();
                return;
            }

            if (idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Dishwasher)
            {
                new ChangeSimpleVariationsCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, room, idmData).Invoke();
                return;
            }

            if (idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Oven)
            {
                if (idmData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                    {
                        IDMEquipmentTypes.SteamOvenWithLiquidTanks, IDMEquipmentTypes.Sundry
                    }
                ))
                {
                    new ChangeDualEquipmentVariationsCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, room, idmData).Invoke();
                    return;
                }
            }

            if (idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Oven)
            {
                if (idmData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                    {
                        IDMEquipmentTypes.BakeOven, IDMEquipmentTypes.Grill
                    }
                ))
                {
                    new ChangeOvenVariationsCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, room, idmData, null).Invoke();
                    return;
                }
            }

            if (idmData != null && idmData.IDMObject?.BaseType == IDMTypeKeys.Oven)
            {
                if (idmData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
                    {
                        IDMEquipmentTypes.SteamOven
                    }
                ))
                {
                    new ChangeMicrowaveVariationsCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, room, idmData, null).Invoke();
                    return;
                }
            }

            // Only this command receives the connector. An oven that carries none of the listed
            // equipment sets falls through to here, and a command runs only if its type key class
            // is cabinet or furniture.
            if (IsCubeUmbauset || IsCabinet || IsTypeKeyClassWallboard || IsTypeKeyClassFurniture)
            {
                new ChangeConnectorVariationsCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, room, idmData, connector, null).Invoke();
            }
        }
    }
}
