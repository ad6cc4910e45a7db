/*
 * ApertureConstructor builds a new aperture of a given type with default dimensions. It uses a
 * file-based constructive aperture when a usable file is supplied, and otherwise a built-in
 * window, hole or door. It then sets the mounting height and builds the geometry before returning
 * the aperture.
 */
using System.IO;
using Priteza.Datamodel.Architect.Apertures.Constructive;

namespace Priteza.Datamodel.Architect.Apertures
{
    public class ApertureConstructor
    {
        private readonly ApertureTypes type;
        private readonly string fileName;

        public ApertureConstructor(ApertureTypes type, string fileName)
        {
            this.type = type;
            this.fileName = fileName;
        }

        public Aperture Construct()
        {
            double width, height, mountingHeight = 0;
            // The defaults are 1000×1200 at 900 for windows and window holes, 1400×2000 for double
            // doors and 2500×2125 for garage doors. Door and SingleDoor fall to 800×2000. Every
            // door type keeps mounting height 0.
            switch (type)
            {
                case ApertureTypes.Window:
                case ApertureTypes.WindowHole:
                    width = 1000;
                    height = 1200;
                    mountingHeight = 900;
                    break;
                case ApertureTypes.DoubleDoor:
                    width = 1400;
                    height = 2000;
                    break;
                case ApertureTypes.GarageDoor:
                    width = 2500;
                    height = 2125;
                    break;
                default:
                    width = 800;
                    height = 2000;
                    break;
            }
            Aperture aperture;
            // WindowHole never uses a file. Other types use one only when the name is non-empty
            // and the file exists.
            if (type != ApertureTypes.WindowHole && !string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                aperture = new ConstructiveAperture(type, fileName, width, height);
            }
            else if (type == ApertureTypes.Window)
            {
                aperture = new WindowAperture(width, height);
            }
            else if (type == ApertureTypes.WindowHole)
            {
                aperture = new Hole(width, height);
            }
            else
            {
                aperture = new DoorAperture(type, width, height);
            }
            // This overrides any mounting height the constructor set, for example the 900 set by
            // WindowAperture and Hole.
            aperture.MountingHeight = mountingHeight;
            // Geometry is built only after the size and height are final.
            aperture.ConstructGeometry();
            return aperture;
        }
    }
}
