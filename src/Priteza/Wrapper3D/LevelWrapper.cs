/*
 * Converts a level, or one element, into mesh collections and passes them to an
 * AbstractWrapperObjectAccepter. Walls, apertures, room floors and ceilings, room elements, groups
 * and edge profiles are each sent as their own group, keyed by the model object they came from.
 * Lights, sun and sky follow. Acceptor must be set before any Process call, because every path
 * ends in a call on it. Model geometry is gathered leaf by leaf through Collect. Construction
 * surfaces instead go through SurfaceProcessor, whose callback adds each piece it produces.
 */
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using DocumentModel = Priteza.Datamodel.Document.Document;
using Model3D = Priteza.Geom3D.Objects3d.Object3D;

namespace Priteza.Wrapper3D
{
    public class LevelWrapper
    {
        /// <summary>
        /// Used for construction surfaces and the wall top cap, and for any model leaf that has no
        /// material of its own; one static instance is shared by all of them.
        /// </summary>
        public static readonly Material DefaultMaterial = new Material(Color.FromArgb(225, 225, 220));

        public LevelWrapper()
        {
            SurfaceProcessor = new SurfaceProcessor();
        }

        public AbstractWrapperObjectAccepter Acceptor { get; set; }

        public SurfaceProcessor SurfaceProcessor { get; private set; }

        public Level Level { get; private set; }

        /// <summary>
        /// Objects and lights are cleared before the null check, so processing a null level leaves
        /// the acceptor empty and Level null.
        /// </summary>
        public void ProcessLevel(Level level)
        {
            Level = level;
            Acceptor.RemoveAll();
            Acceptor.RemoveAllLights();
            if (level == null)
            {
                return;
            }
            foreach (Wall wall in level.Walls)
            {
                ProcessConstruction(wall);
            }
            foreach (Aperture aperture in level.Apertures)
            {
                ProcessAperture(aperture);
            }
            foreach (Room room in level.Rooms)
            {
                ProcessConstruction(room.Floor);
                ProcessConstruction(room.Ceil);
                // Groups are passed together with their room so that children the room also lists
                // itself are not sent twice.
                foreach (RoomElement element in room.GetAllChildElements())
                {
                    if (element is GroupObject group)
                    {
                        ProcessGroupObject(group, room);
                    }
                    else
                    {
                        ProcessElement(element);
                    }
                }
                foreach (Edge edge in room.EdgeManager.Edges)
                {
                    // Edges without a profile give a null model, which ProcessModel ignores. No
                    // placement is passed, so profile geometry is used in its own coordinates.
                    ProcessModel(edge, edge.Profile?.Object3D);
                }
                foreach (CornerEdge edge in room.EdgeManager.CornerEdges)
                {
                    ProcessModel(edge, edge.Profile?.Object3D);
                }
            }
            DocumentModel document = level.Building?.Document;
            if (document != null)
            {
                foreach (Light light in document.Lights)
                {
                    // A light with no room is added for every level; a room light only for the
                    // level its room is on.
                    if (light.Room == null || light.Room.Level == level)
                    {
                        Acceptor.AddLight(light);
                    }
                }
                // Sun and sky are set only when the level leads to a document.
                Acceptor.SetSun(document.Sun);
                Acceptor.SetSky(document.Sky);
            }
        }

        public void ProcessGroupObject(GroupObject group)
        {
            ProcessGroupObject(group, null);
        }

        /// <summary>
        /// Recurses into subgroups, passing the same room. Children found in
        /// room.GetAllChildElements() are skipped, since ProcessLevel's own loop sends them. With
        /// room null, every non-group child is processed.
        /// </summary>
        private void ProcessGroupObject(GroupObject group, Room room)
        {
            foreach (RoomElement child in group.Children)
            {
                if (child is GroupObject subgroup)
                {
                    ProcessGroupObject(subgroup, room);
                }
                else if (room == null || !room.GetAllChildElements().Contains(child))
                {
                    ProcessElement(child);
                }
            }
        }

        public void ProcessMural(Mural mural)
        {
            ProcessConstruction(mural);
        }

        public void ProcessElement(AbstractChild element)
        {
            // A room object gives one group for its static geometry plus one group per
            // transformable part, all placed by its global matrix. Element types not matched here
            // produce nothing.
            if (element is RoomObject roomObject)
            {
                ProcessModel(roomObject, roomObject.StaticGeometry, roomObject.GlobalMatrix);
                foreach (TransformableGeometry part in roomObject.GetTransformableGeometries())
                {
                    ProcessPart(part, roomObject.GlobalMatrix);
                }
            }
            else if (element is GroupObject group)
            {
                ProcessGroupObject(group, null);
            }
            else if (element is Aperture aperture)
            {
                ProcessAperture(aperture);
            }
            else if (element is Construction construction)
            {
                ProcessConstruction(construction);
            }
        }

        private void ProcessAperture(Aperture aperture)
        {
            ProcessModel(aperture, aperture.Object3D, aperture.GlobalMatrix);
            // Movable parts become separate groups so the acceptor can move them apart from the
            // frame.
            if (aperture is ISupportTransformableParts movable)
            {
                foreach (TransformableGeometry part in movable.TransformableParts)
                {
                    ProcessPart(part, aperture.GlobalMatrix);
                }
            }
            foreach (HalfAperture half in new[] { aperture.FrontHalf, aperture.BackHalf })
            {
                // A half is drawn only when it has a connector.
                if (half != null && half.Connector != null)
                {
                    ProcessConstruction(half);
                }
            }
        }

        private void ProcessPart(TransformableGeometry part, Matrix4D elementMatrix)
        {
            WrapperObjectCollection objects = Collect(part.Geometry, part);
            // The part's own matrix goes on the collection, while the element's matrix is passed
            // separately for the acceptor to combine.
            objects.Transform = part.GetMatrix();
            Acceptor.AddObjectGroup(objects, part, elementMatrix);
        }

        private void ProcessConstruction(Construction construction)
        {
            WrapperObjectCollection objects = new WrapperObjectCollection();
            foreach (Surface surface in construction.AllSurfaces)
            {
                // WrapperObjects built here get a null matrix, so the surface coordinates are used
                // unchanged.
                SurfaceProcessor.Process(surface, DefaultMaterial, (geometry, material, pickObject) => objects.Add(new WrapperObject(geometry, null, material, pickObject)));
            }
            if (construction is Wall wall)
            {
                IndexedFaceSet top = new IndexedFaceSet(false, false);
                // The top cap is the wall's ground outline lifted onto a horizontal plane at
                // MountingHeight + Height, e.g. mounting 0 and height 2500 give a cap at z = 2500.
                top.AddShape(wall.GetShapeOnGround(), new Plane(new Point3D(0, 0, wall.MountingHeight + wall.Height), Vector3D.OrtX, Vector3D.OrtY), false, 1);
                objects.Add(new WrapperObject(top, null, DefaultMaterial, wall));
            }
            Acceptor.AddObjectGroup(objects, construction);
        }

        private void ProcessModel(AbstractChild key, Model3D model, Matrix4D placement = null)
        {
            if (model == null)
            {
                return;
            }
            WrapperObjectCollection objects = Collect(model, key);
            // A null placement leaves the model in its own coordinates.
            objects.Transform = placement;
            Acceptor.AddObjectGroup(objects, key);
        }

        private static WrapperObjectCollection Collect(Model3D model, object pickObject)
        {
            WrapperObjectCollection objects = new WrapperObjectCollection();
            // The visit starts from a new Matrix4D and passes each leaf with its accumulated
            // matrix. Leaves with no geometry or no indexes are skipped, and a null model gives an
            // empty collection.
            model?.VisitMaterialObjects(new Matrix4D(), (leaf, matrix) =>
            {
                if (leaf.Geometry != null && leaf.Geometry.Indexes.Count > 0)
                {
                    objects.Add(new WrapperObject(leaf.Geometry, matrix, leaf.Material ?? DefaultMaterial, pickObject));
                }
            });
            return objects;
        }
    }
}
