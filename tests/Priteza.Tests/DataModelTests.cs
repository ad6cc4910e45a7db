/*
 * Checks the data model without any window: the room of a new document with its wall faces and
 * floor, how viewpoints depend on the room, and that copying a room object leaves both the
 * original and the room unchanged.
 */
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Priteza.Tests
{
    public class DataModelTests
    {
        [Fact]
        public void NewRoomHasTrimmedWallFacesAndFloor()
        {
            Room room = Document.CreateNew().CurrentRoom;

            // The wall face lengths are rounded and sorted, so the test expects two pairs, 2380
            // and 2880, whatever order the room lists them in.
            Assert.Equal(new[] { 2380.0, 2380.0, 2880.0, 2880.0 }, room.WallFaces.Select(f => System.Math.Round(f.Length)).OrderBy(l => l).ToArray());
            // The floor must cover the full rectangle of those faces: 2880 × 2380 = 6,854,400, to
            // 3 decimals.
            Assert.Equal(2880.0 * 2380.0, room.Floor.Area.CalculateArea(), 3);
        }

        [Fact]
        public void CenterViewpointStandsInTheRoomAndWashbasinViewNeedsABasin()
        {
            Room room = Document.CreateNew().CurrentRoom;
            var center = new CenterViewpoint();
            center.Recreate(room);
            Assert.Equal(new Point3D(1500, 1250, 1600), center.Location);
            var camera = new Camera();
            center.Apply(camera);
            // A forward Y below −0.99 means the camera looks almost straight along negative Y.
            Assert.True(camera.Forward.Y < -0.99);

            var washbasinView = new SideViewOfWashBasin();
            // The washbasin side view stays disabled until the room holds an object whose sanitary
            // type is in the Basin subcategory.
            Assert.False(washbasinView.IsEnabled(room));
            var basin = new RoomObject(600, 450, 850)
            {
                SanitaryObject = new SanitaryObject("basin", new SanitaryObjectType("Basin", SanitarySubCategoryTypes.Basin, MountingTypes.Wall, 850), null)
            };
            room.AddElement(basin);
            Assert.True(washbasinView.IsEnabled(room));
        }

        [Fact]
        public void DeepCopyOfARoomObjectIsIndependent()
        {
            Room room = Document.CreateNew().CurrentRoom;
            var cabinet = new RoomObject(600, 450, 850);
            room.AddElement(cabinet);

            var copy = (RoomObject)cabinet.DeepClone();
            Assert.NotSame(cabinet, copy);
            Assert.Equal(cabinet.Width, copy.Width);
            Assert.Equal(cabinet.GetBoundingBox().SizeZ, copy.GetBoundingBox().SizeZ, 6);
            // Changing the copy's width must leave the original at 600, and the copy must not have
            // been added to the room.
            copy.Width = 900;
            Assert.Equal(600, cabinet.Width);
            Assert.Contains(cabinet, room.RoomObjects);
            Assert.DoesNotContain(copy, room.RoomObjects);
        }
    }
}
