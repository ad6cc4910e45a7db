using System;
using System.Collections.Generic;

namespace Priteza.Geom3D
{
    [Serializable]
    public class Vector3DFCollection : List<Vector3DF>
    {
        public Vector3DFCollection()
        {
        }

        public Vector3DFCollection(IEnumerable<Vector3DF> items) : base(items)
        {
        }
    }
}
