/*
 * An abstract contract for something that takes 3D object groups keyed by AbstractChild, plus
 * lights, a camera, a sun and a sky. Only the batch pair has code: BeginOperationsBatch returns
 * false and EndOperationsBatch does nothing unless a subclass overrides them.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Geom3D;

namespace Priteza.Wrapper3D
{
    public abstract class AbstractWrapperObjectAccepter
    {
        public abstract void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association);

        public abstract void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform);

        public abstract bool Contains(AbstractChild key);

        public abstract void RemoveObjectGroupByKey(AbstractChild key);

        public abstract bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visible);

        public abstract bool CheckVisibility(AbstractChild key);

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
        /// The default ignores significantChange, which may be null, and reports false; subclasses
        /// without batching need not override either method.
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
