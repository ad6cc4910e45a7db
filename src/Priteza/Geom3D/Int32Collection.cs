/*
 * A serializable List<int> with an empty constructor and one that copies a sequence.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom3D
{
    [Serializable]
    public class Int32Collection : List<int>
    {
        public Int32Collection()
        {
        }

        public Int32Collection(IEnumerable<int> items) : base(items)
        {
        }
    }
}
