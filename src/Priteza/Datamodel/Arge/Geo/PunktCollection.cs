/*
 * A serializable list of Punkt items with no added behaviour.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Arge.Geo
{
    [Serializable]
    public class PunktCollection : List<Punkt>
    {
    }
}
