/*
 * A Light subtype with no members of its own; all of its settings come from Light.
 */
using System;

namespace Priteza.Datamodel.Architect.Lights
{
    [Serializable]
    public class EdgeProfileLightContainer : Light
    {
    }
}
