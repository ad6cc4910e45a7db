/*
 * A light attached to a room object. It copies the settings of the object's ObjectLight, if there
 * is one. It sits at the centre of the object through a connector whose parent is the object, so
 * its global matrix follows that object. The static lookup finds the light already made for a
 * given object among a list of lights.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Lights
{
    [Serializable]
    public class RoomObjectLight : Light
    {
        public RoomObjectLight(RoomObject roomObject)
        {
            RoomObject = roomObject;
            ObjectLight source = roomObject.ObjectLight;
            // Without an ObjectLight the Light defaults stay in place (800 lumen, temperature
            // 3000, radius 5000).
            if (source != null)
            {
                IsEnabled = source.IsEnabled;
                IntensityLumen = source.IntensityLumen;
                Color = source.Color;
                Radius = source.Radius;
                SourceRadius = source.SourceRadius;
                Temperature = source.Temperature;
                SourceLength = source.SourceLength;
            }
            // Zero size, so the light adds no box of its own; this overwrites the 100 set by the
            // implicitly called Light constructor.
            Width = Thickness = Height = 0;
            // Centre of the object's box in the object's own frame. For example, 600 by 400 by 800
            // gives (300, 200, 400). Setting Parent makes GlobalMatrix multiply by the object's
            // global matrix.
            Connector = new DefaultConnector(new Point3D(roomObject.Width / 2, roomObject.Thickness / 2, roomObject.Height / 2)) { Parent = roomObject };
        }

        public RoomObject RoomObject { get; private set; }

        /// <summary>
        /// Linear search that returns the first match by reference equality of RoomObject. It
        /// returns null when either argument is null or when no light matches.
        /// </summary>
        public static RoomObjectLight GetRoomObjectLight(IEnumerable<Light> lights, RoomObject roomObject)
        {
            if (lights == null || roomObject == null)
            {
                return null;
            }
            foreach (Light light in lights)
            {
                RoomObjectLight objectLight = light as RoomObjectLight;
                if (objectLight != null && objectLight.RoomObject == roomObject)
                {
                    return objectLight;
                }
            }
            return null;
        }
    }
}
