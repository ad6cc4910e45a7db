using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Vrml.Formats;

namespace App
{
    /// <summary>
    /// Loads one catalogue folder's Catalogue.xml into Entries, keeping the order of the file's
    /// elements.
    /// </summary>
    public class ProductCatalogue
    {
        private static ProductCatalogue s_instance;

        public static ProductCatalogue Instance
        {
            // The catalogue is built on first access from the "Catalogue" folder under the data
            // path, and reused after that.
            get { return s_instance ?? (s_instance = new ProductCatalogue(Path.Combine(Get.PritezaSettings.PritezaDataPath, "Catalogue"))); }
        }

        public List<object> Entries { get; } = new List<object>();

        public ProductCatalogue(string folder)
        {
            XElement root = XDocument.Load(Path.Combine(folder, "Catalogue.xml")).Root;
            // The series name and brand come from the root attributes, and the third value is the
            // folder's own name.
            var series = new SanitarySeries((string)root.Attribute("series"), (string)root.Attribute("brand"), Path.GetFileName(folder));
            var products = new Dictionary<string, RoomObject>();
            // Elements are read in document order, and products are recorded as they are read. A
            // Group or AccessorySet can only use a Product that comes before it; an unknown
            // product name throws KeyNotFoundException. If two products share a name, later
            // references get the later one, and both stay in Entries.
            foreach (XElement element in root.Elements())
            {
                string name = (string)element.Attribute("name");
                // Elements with any other name are skipped.
                switch (element.Name.LocalName)
                {
                    case "Product":
                        Entries.Add(products[name] = ReadProduct(folder, element, series));
                        break;
                    case "ShowerDrain":
                        // All three dimensions are required; casting a missing attribute to double
                        // throws.
                        var properties = new ShowerDrainProperties { Length = (double)element.Attribute("length"), Width = (double)element.Attribute("width"), Height = (double)element.Attribute("height") };
                        Entries.Add(new ShowerDrainGroup(properties, true) { Name = name });
                        break;
                    case "Group":
                        var group = new GroupObject { Name = name };
                        foreach (XElement member in element.Elements("Member"))
                        {
                            // Members are deep clones, so setting their connector and adding them
                            // to the group leaves the catalogue product untouched.
                            var roomObject = (RoomObject)products[(string)member.Attribute("product")].DeepClone();
                            roomObject.Connector = new DefaultConnector(ReadPoint(member, "position")) { Parent = group };
                            group.Add(roomObject);
                        }
                        group.SetupLocation(true);
                        Entries.Add(group);
                        break;
                    case "AccessorySet":
                        var set = new AccessorySet(name);
                        foreach (XElement accessory in element.Elements("Accessory"))
                        {
                            var roomObject = (RoomObject)products[(string)accessory.Attribute("product")].DeepClone();
                            roomObject.Location = ReadPoint(accessory, "position");
                            set.Accessories.Add(roomObject);
                        }
                        Entries.Add(set);
                        break;
                    case "Texture":
                        string image = Path.Combine(folder, (string)element.Attribute("image"));
                        // Scaling the image down to 1x1 gives one pixel, roughly its average
                        // colour, which becomes the material's base colour. The texture keeps the
                        // file path, so both bitmaps can be disposed.
                        using (var bitmap = new Bitmap(image))
                        using (var average = new Bitmap(bitmap, 1, 1))
                            Entries.Add(new RegionMaterial(new Material(average.GetPixel(0, 0)) { Name = name, DiffuseMap = new UserImageTextureSource(image) }));
                        break;
                }
            }
        }

        /// <summary>
        /// Each child element of a Product is a moving part: a "Turn" element rotates and any other
        /// element name translates.
        /// </summary>
        private static RoomObject ReadProduct(string folder, XElement element, SanitarySeries series)
        {
            string name = (string)element.Attribute("name");
            Object3D model = ReadModel(folder, element);
            BoundingBox box = model.CalculateBoundingBox();
            // The subCategory, mounting, database and height attributes are required; Parse and
            // the double cast throw when one is missing.
            var type = new SanitaryObjectType(name, Parse<SanitarySubCategoryTypes>(element, "subCategory"), Parse<MountingTypes>(element, "mounting"), (double)element.Attribute("height"));
            var sanitary = new SanitaryObject(name, type, series) { DatabaseType = Parse<SanitaryDatabaseTypes>(element, "database") };
            // If idm is present, idmClass must be present too.
            if (element.Attribute("idm") != null)
                sanitary.IDMObjectData = new IDMObjectData(new IDMObject(Parse<IDMTypeKeys>(element, "idm"), Parse<IDMTypeKeyClass>(element, "idmClass")), name);
            var product = new RoomObject(model) { Name = name, SanitaryObject = sanitary };
            if (element.Attribute("light") != null)
                product.ObjectLight = new ObjectLight { IntensityLumen = (double)element.Attribute("light") };
            foreach (XElement partElement in element.Elements())
            {
                Object3D geometry = ReadModel(folder, partElement);
                // Part geometry is shifted by minus the main model's bounding-box minimum. For
                // example, MinX = -0.2 moves the part +0.2 in x, putting it relative to the
                // model's box corner.
                geometry.CompileTransform(Matrix4D.BuildTranslation(-box.MinX, -box.MinY, -box.MinZ));
                // The angle is given in degrees and stored in radians, so 90 becomes about 1.5708.
                // A missing angle or shift gives 0, a missing axis gives Z, a missing direction
                // gives Y, and a missing origin gives (0,0,0).
                var part = new TransformableObject3DPart
                {
                    Origin = ReadPoint(partElement, "origin"),
                    Axis = ReadVector(partElement, "axis", Vector3D.OrtZ),
                    Direction = ReadVector(partElement, "direction", Vector3D.OrtY),
                    MaxAngle = ((double?)partElement.Attribute("angle") ?? 0) * Math.PI / 180,
                    MaxShift = (double?)partElement.Attribute("shift") ?? 0
                };
                product.TransformableParts.Add(partElement.Name.LocalName == "Turn" ? new RotatableRoomObjectGeometry(product, geometry, part)
                    : (TransformableGeometry)new TranslatalbeRoomObjectGeometry(product, geometry, part));
            }
            return product;
        }

        private static Object3D ReadModel(string folder, XElement element)
        {
            Object3D model = Vrml97Format.Import(Path.Combine(folder, (string)element.Attribute("model")));
            Vrml97Format.PostProcess(model);
            return model;
        }

        private static double[] ReadValues(XElement element, string attribute)
        {
            // Values are separated by single spaces and parsed with the invariant culture, so
            // "0.5" reads the same in every locale. Two spaces in a row produce an empty entry,
            // and parsing it throws. A missing attribute returns null.
            return ((string)element.Attribute(attribute))?.Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        }

        private static Point3D ReadPoint(XElement element, string attribute)
        {
            // A missing point becomes (0,0,0). Fewer than three values throws, and any extra
            // values are ignored.
            double[] values = ReadValues(element, attribute) ?? new double[3];
            return new Point3D(values[0], values[1], values[2]);
        }

        private static Vector3D ReadVector(XElement element, string attribute, Vector3D absent)
        {
            double[] values = ReadValues(element, attribute);
            return values == null ? absent : new Vector3D(values[0], values[1], values[2]);
        }

        private static T Parse<T>(XElement element, string attribute)
        {
            // Enum.Parse is case-sensitive, and a missing attribute throws.
            return (T)Enum.Parse(typeof(T), (string)element.Attribute(attribute));
        }
    }
}
