using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Geom3D;

namespace Priteza.Wrapper3D
{
    /// <summary>
    /// Takes the meshes a wrapper makes of the data model: one object group per element (its key), the lights,
    /// the camera, the sun and the sky. The 3D scene, the DXF collector and the VRML exporter are accepters.
    /// </summary>
    public abstract class AbstractWrapperObjectAccepter
    {
        /// <summary>Takes the group of <paramref name="association"/>; its objects are placed by geometry.Transform.</summary>
        public abstract void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association);

        /// <summary>As above, the group's Transform being followed by <paramref name="initialTransform"/>.</summary>
        public abstract void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform);

        public abstract bool Contains(AbstractChild key);

        public abstract void RemoveObjectGroupByKey(AbstractChild key);

        /// <summary>Shows or hides the group of <paramref name="key"/>; false when there is none.</summary>
        public abstract bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visible);

        /// <summary>Whether the group of <paramref name="key"/> is shown.</summary>
        public abstract bool CheckVisibility(AbstractChild key);

        /// <summary>Replaces the group's own Transform (the one applied before its initial transform).</summary>
        public abstract void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform);

        public abstract void RemoveAll();

        public abstract void AddLight(ICommonLightPropertiesProvider light);

        public abstract bool ContainsLight(ICommonLightPropertiesProvider light);

        public abstract bool RemoveLight(ICommonLightPropertiesProvider light);

        public abstract void RemoveAllLights();

        public abstract void SetCamera(Camera camera);

        public abstract void SetSun(Sun sun);

        public abstract void SetSky(Sky sky);

        /// <summary>
        /// Starts a run of changes that are shown together; true when this call opened the batch (and the caller
        /// must close it with EndOperationsBatch).
        /// </summary>
        public virtual bool BeginOperationsBatch(bool? significantChange)
        {
            return false;
        }

        public virtual void EndOperationsBatch()
        {
        }
    }
}
