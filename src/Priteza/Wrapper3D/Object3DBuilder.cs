/*
 * A single shared accepter that turns one room element into a standalone Object3DGroup. Build
 * replaces the `result` group and then runs the private LevelWrapper on the element. The wrapper
 * calls back AddObjectGroup once per group. Each call converts the collected meshes into
 * IndexedFaceSets and adds them to `result` as one child group. Every other accepter member does
 * nothing or returns false. The result lives in an instance field, so each Build must return
 * before the next one starts.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Model3D = Priteza.Geom3D.Objects3d.Object3D;

namespace Priteza.Wrapper3D
{
    public sealed class Object3DBuilder : AbstractWrapperObjectAccepter
    {
        private static readonly Object3DBuilder instance = new Object3DBuilder();

        private readonly LevelWrapper wrapper = new LevelWrapper();
        private Object3DGroup result;

        private Object3DBuilder()
        {
            // The wrapper sends everything it produces back to this builder.
            wrapper.Acceptor = this;
            // Every model built here has the SurfaceProcessor's UseTessellation turned off.
            wrapper.SurfaceProcessor.UseTessellation = false;
        }

        public static Object3DBuilder Instance
        {
            get { return instance; }
        }

        public Model3D Build(RoomElement element)
        {
            // A null element gives a group with a null name. ProcessElement then matches no type,
            // so the group comes back empty.
            result = new Object3DGroup { Name = element?.Name };
            wrapper.ProcessElement(element);
            return result;
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
        {
            AddObjectGroup(geometry, association, null);
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
        {
            // Without an initial transform the collection's own transform is used as is. With one,
            // the transform is the collection's matrix times the initial one, in that order.
            Object3DGroup group = new Object3DGroup { Transform = initialTransform == null ? geometry.Transform : geometry.Transform.BuildMatrix() * initialTransform.BuildMatrix() };
            foreach (WrapperObject wrapperObject in geometry)
            {
                IndexedFaceSet mesh = new IndexedFaceSet(false, false);
                for (int i = 0; i < wrapperObject.Points.Length; i++)
                {
                    // GetPoint swaps the coordinates back from the engine's axes to the model's x,
                    // y, z, and each value is stored as float.
                    Point3D p = wrapperObject.GetPoint(i);
                    mesh.Coords.Add(new Point3DF((float)p.X, (float)p.Y, (float)p.Z));
                }
                mesh.Indexes.AddRange(wrapperObject.Indexes);
                // The mesh gets the result of Material.Copy(); a null material stays null.
                group.Children.Add(new MaterialObejct3D(wrapperObject.Material?.Copy(), mesh));
            }
            result.Children.Add(group);
        }

        #region Not needed for one element's model
        /// <summary>
        /// ProcessElement reaches this accepter only through AddObjectGroup, so the members below
        /// do nothing or return false.
        /// </summary>
        public override bool Contains(AbstractChild key)
        {
            return false;
        }

        public override void RemoveObjectGroupByKey(AbstractChild key)
        {
        }

        public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visible)
        {
            return false;
        }

        public override bool CheckVisibility(AbstractChild key)
        {
            return false;
        }

        public override void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform)
        {
        }

        public override void RemoveAll()
        {
        }

        public override void AddLight(ICommonLightPropertiesProvider light)
        {
        }

        public override bool ContainsLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }

        public override bool RemoveLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }

        public override void RemoveAllLights()
        {
        }

        public override void SetCamera(Camera camera)
        {
        }

        public override void SetSun(Sun sun)
        {
        }

        public override void SetSky(Sky sky)
        {
        }
        #endregion
    }
}
