using System.Collections.Generic;
using Priteza.Geom3D;

namespace Priteza.Wrapper3D
{
    /// <summary>The meshes of one element, placed in the level by Transform.</summary>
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
