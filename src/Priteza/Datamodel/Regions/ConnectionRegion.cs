/*
 * A serializable Region subclass that adds no members of its own.
 */
using System;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public class ConnectionRegion : Region
    {
    }
}
