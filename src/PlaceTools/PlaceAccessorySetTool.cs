/*
 * Places a chosen accessory set in the current room, using the generic object place tool with
 * select and drag modes turned off. Each candidate placement runs a place-accessories command,
 * records the objects it creates and the existing objects it changes, and then invokes the command
 * that call returns. The recorded lists feed a grouped preview. The selected placement hides the
 * existing objects it would change, and shows them again when another placement is selected.
 */
namespace PlaceTools
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using EditCommands;
    using EditorTools;
    using Priteza.Commands;
    using Priteza.Datamodel;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Connectors;
    using Priteza.Datamodel.Architect.GroupObjects;
    using Priteza.Datamodel.Common;
    using Priteza.Datamodel.Sanitary.Sets;
    using Priteza.Datamodel.ThreeDObjects.Sanitary;
    using Priteza.Framework;
    using Priteza.Framework.Command;
    using Priteza.Framework.Document.Selectors;
    using Priteza.Framework.ModuleCommunications;
    using Priteza.Geom3D;

    internal sealed partial class PlaceAccessorySetTool : PlaceObjectToolBase<RoomElementObject>
    {
        /// <summary>
        /// Backing field of SelectedAccessorySet. Assign through the property so that the
        /// visibility of changed objects stays in step.
        /// </summary>
        private PlaceAccessorySetTool.AccessorySetPlacement selectedAccessorySet;

        public override string InternalDescription
        {
            get
            {
                return "Place Accessory Set Tool";
            }
        }

        private readonly Dictionary<RoomObject, PlaceAccessorySetTool.AccessorySetPlacement> placementsByObject = new Dictionary<RoomObject, PlaceAccessorySetTool.AccessorySetPlacement>();

        public PlaceAccessorySetTool(ToolManager2 curModel) : base(curModel)
        {
            // Both mode flags are cleared, so this tool runs without select and drag modes.
            GuiParams.Mode &= ~ToolModeKind.Select;
            GuiParams.Mode &= ~ToolModeKind.Drag;
        }

        public override bool CanActivate()
        {
            if (Get.CurRoom == null)
            {
                return false;
            }
            if (ObjectSetSelector.Instance.CurrentAccessorySet == null)
            {
                return false;
            }
            // The list is stored for later use as well as checked. A null list blocks activation,
            // but an empty list still passes.
            this.AvailableSanitary = ConnectorPlacer.GetAvailableSanitaryObjects();
            if (this.AvailableSanitary == null)
            {
                return false;
            }
            return true;
        }

        private List<RoomObject> AvailableSanitary { get; set; }

        private PlaceAccessorySetTool.AccessorySetPlacement AllAccessories { get; set; }

        private PlaceAccessorySetTool.AccessorySetPlacement SelectedAccessorySet
        {
            get
            {
                return this.selectedAccessorySet;
            }
            set
            {
                // Changed becomes true when either the outgoing or the incoming placement touches
                // existing objects, so one PerformUpdate covers both. For example, an old
                // placement with 2 changed objects and a new one with 0 shows the 2 again and
                // updates once, while two placements with 0 update nothing.
                bool changed = false;
                if (this.selectedAccessorySet != null)
                {
                    changed = this.selectedAccessorySet.ChangedObjects.Count > 0;
                    // This must run before the field is reassigned, because
                    // SetChangedObjectsVisible works on whatever the field holds at that moment.
                    this.SetChangedObjectsVisible(true);
                }
                this.selectedAccessorySet = value;
                if (this.selectedAccessorySet != null)
                {
                    if (!changed)
                    {
                        changed = this.selectedAccessorySet.ChangedObjects.Count > 0;
                    }
                    this.SetChangedObjectsVisible(false);
                }

                if (changed)
                {
                    ChangeManager.PerformUpdate();
                }
            }
        }

        /// <summary>
        /// Sets Visible and invalidates that aspect for each changed object of the current
        /// selection. The field must be non-null, which the setter checks before each call.
        /// </summary>
        private void SetChangedObjectsVisible(bool visible)
        {
            foreach (RoomObject roomObject in this.selectedAccessorySet.ChangedObjects)
            {
                roomObject.Visible = visible;
                ChangeManager.Invalidate(roomObject, ChangeAspect.Visible);
            }
        }

        public override Cursor PlacementCursor
        {
            get
            {
                return Get.SkinManager.GetCursorById("PlaceRoomObject.cur");
            }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            Get.CurRoom.RoomObjects.SubscribeOnCurrentChange(this.OnCurrentObjectChanged);
            Get.UIManager.NotifyPlaceTool3DStateChanged(true, false);
        }

        /// <summary>
        /// This tool uses neither position nor hit testing: it reports the origin, and
        /// IsPlacementAllowed below refuses every hit.
        /// </summary>
        public override Point3D GetPosition()
        {
            return Point3D.Zero;
        }

        protected override bool IsPlacementAllowed(Point3D hit3DPos)
        {
            return false;
        }

        private PlaceAccessorySetTool.AccessorySetPlacement CreatePlacement(PlaceAccessoriesCommand placeCommand)
        {
            if (placeCommand == null)
            {
                return null;
            }

            // The place command runs first so that its PlacedObjects and ChangedObjects lists are
            // filled. Both are read before the command returned here is invoked.
            Command command = placeCommand.InvokeWithUndo(false);
            PlaceAccessorySetTool.AccessorySetPlacement result = new PlaceAccessorySetTool.AccessorySetPlacement(placeCommand, placeCommand.PlacedObjects, placeCommand.ChangedObjects);
            command.InvokeWithUndo(false);
            return result;
        }

        private ApplyAccessorySetCommand CreateApplyCommand()
        {
            AccessorySet currentAccessorySet = ObjectSetSelector.Instance.CurrentAccessorySet;
            return new ApplyAccessorySetCommand(CommandsStrings.APPLY_ACCESSORY_SET, currentAccessorySet);
        }

        /// <summary>
        /// Reuses the preview object's connector when one exists; otherwise a new DefaultConnector
        /// is returned.
        /// </summary>
        protected override AbstractConnector CreateConnector()
        {
            if (this.LightObject != null)
            {
                return this.LightObject.Connector;
            }
            return new DefaultConnector();
        }

        /// <summary>
        /// One candidate result: the command, the objects it created, the existing objects it
        /// changed, and a grouped preview built once in the constructor.
        /// </summary>
        private class AccessorySetPlacement
        {
            public AccessorySetPlacement(Command placeCommand, List<RoomObject> createdObjects, List<RoomObject> changedObjects)
            {
                this.PlaceCommand = placeCommand;
                this.CreatedObjects = createdObjects;
                this.ChangedObjects = changedObjects;
                this.CreatePreviewObject();
            }

            public Command PlaceCommand { get; }

            private List<RoomObject> CreatedObjects { get; }

            public RoomElementObject LightAccessoriesObject { get; private set; }

            private void CreatePreviewObject()
            {
                GroupObject groupObject = new GroupObject();
                // The group is attached to the room only when there is something to add. An empty
                // group still gets a location and a connector below.
                if (this.CreatedObjects.Count > 0)
                {
                    groupObject.SetParent(Get.CurRoom);
                    foreach (RoomObject ro in this.CreatedObjects)
                    {
                        groupObject.Add(ro);
                    }
                }
                groupObject.SetupLocation(true);
                groupObject.Connector = new DefaultConnector();
                // The connector is placed at the group's computed location, so SetupLocation must
                // run first.
                groupObject.Connector.Location = groupObject.Location;
                this.LightAccessoriesObject = new GroupPreviewTool(groupObject, false);
            }

            public List<RoomObject> ChangedObjects { get; }
        }
    }
}
