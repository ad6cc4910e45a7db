/*
 * Holds a list of wrapper meshes that share one transform; setting the transform to null stores
 * the identity instance instead.
 */
using System.Collections.Generic;
using Priteza.Geom3D;

namespace Priteza.Wrapper3D
{
    public class WrapperObjectCollection : List<WrapperObject>
    {
        private ITransform3D transform = IdentityTransform.Instance;

        public ITransform3D Transform
        {
            get { return transform; }
            set { transform = value ?? IdentityTransform.Instance; }
        }
    }
}
