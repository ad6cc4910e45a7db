using System;

namespace Priteza.Datamodel.Architect.Lights
{
    /// <summary>A linear light (LED strip) laid along the profile of an edge: SourceLength is the strip's length.</summary>
    [Serializable]
    public class EdgeProfileLightContainer : Light
    {
        public EdgeProfileLightContainer(double length)
        {
            SourceLength = length;
            Width = length;
            Thickness = Height = 10;
        }
    }
}
