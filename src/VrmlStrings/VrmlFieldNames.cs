/*
 * Gathers VRML97 field names, keywords, node and field-type namespaces, parser data paths and the
 * file filter as string constants. The field names are case-sensitive VRML spellings. Because
 * these are const, any other assembly that uses them compiles their values in, so a change only
 * reaches it after that assembly is rebuilt.
 */
using System;

namespace VrmlStrings
{
	public sealed class VrmlFieldNames
	{
		/// <summary>
		/// The fields from here to "direction" are light properties: intensities, on/off, radius,
		/// attenuation, cut-off angle and direction.
		/// </summary>
		public const string AmbientIntensity = "ambientIntensity";

		public const string Color = "color";

		public const string Intensity = "intensity";

		public const string On = "on";

		public const string Radius = "radius";

		public const string Attenuation = "attenuation";

		public const string CutOffAngle = "cutOffAngle";

		public const string Direction = "direction";

		public const string Material = "material";

		public const string Texture = "texture";

		public const string Point = "point";

		public const string Url = "url";

		public const string Solid = "solid";

		public const string Coord = "coord";

		/// <summary>
		/// The index-list fields of indexed face geometry. Their indices point into the node's
		/// coord, normal or texCoord values.
		/// </summary>
		public const string CoordIndex = "coordIndex";

		public const string Ccw = "ccw";

		public const string TexCoord = "texCoord";

		public const string Normal = "normal";

		public const string NormalPerVertex = "normalPerVertex";

		public const string DiffuseColor = "diffuseColor";

		public const string EmissiveColor = "emissiveColor";

		public const string SpecularColor = "specularColor";

		public const string Transparency = "transparency";

		public const string Shininess = "shininess";

		public const string Vector = "vector";

		public const string Appearance = "appearance";

		public const string Geometry = "geometry";

		public const string Location = "location";

		public const string Headlight = "headlight";

		public const string Type = "type";

		/// <summary>
		/// This is a value of the navigation "type" field, not a field name, and unlike the others
		/// it is upper case.
		/// </summary>
		public const string Walk = "WALK";

		public const string FieldOfView = "fieldOfView";

		public const string Position = "position";

		public const string Children = "children";

		public const string Rotation = "rotation";

		public const string Scale = "scale";

		public const string Translation = "translation";

		public const string CreaseAngle = "creaseAngle";

		public const string AddChildren = "addChildren";

		public const string RemoveChildren = "removeChildren";

		public const string BboxCenter = "bboxCenter";

		public const string BboxSize = "bboxSize";

		public const string Proxy = "proxy";

		public const string CollideTime = "collideTime";

		public const string Collide = "collide";

		public const string Center = "center";

		public const string ScaleOrientation = "scaleOrientation";

		public const string NormalIndex = "normalIndex";

		public const string TextureTransform = "textureTransform";

		public const string RepeatS = "repeatS";

		public const string RepeatT = "repeatT";

		/// <summary>
		/// These "set_" names are input events that replace an index list. They are distinct from
		/// the plain field names "colorIndex" and the like below.
		/// </summary>
		public const string SetColorIndex = "set_colorIndex";

		public const string SetCoordIndex = "set_coordIndex";

		public const string SetNormalIndex = "set_normalIndex";

		public const string SetTexCoordIndex = "set_texCoordIndex";

		public const string ColorIndex = "colorIndex";

		public const string ColorPerVertex = "colorPerVertex";

		public const string Convex = "convex";

		public const string TexCoordIndex = "texCoordIndex";

		public const string Choice = "choice";

		public const string WhichChoice = "whichChoice";

		public const string AxisOfRotation = "axisOfRotation";

		public const string Range = "range";

		public const string Level = "level";

		public const string Image = "image";

		/// <summary>
		/// The fully qualified namespaces of the node and field-type classes, kept as plain
		/// strings.
		/// </summary>
		public const string NodesNamespace = "Priteza.View3D.VRML.Library.Nodes";

		public const string FieldTypesNamespace = "Priteza.View3D.VRML.Library.Fields.FieldTypes";

		public const string TextureFolderName = "PritezaTextures";

		/// <summary>
		/// FieldsFile and NodesFile repeat this folder as their prefix, so all three must be
		/// changed together. All three paths are relative.
		/// </summary>
		public const string ParserDataFolder = "Data\\VrmlParser\\";

		public const string FieldsFile = "Data\\VrmlParser\\Fields.wrl";

		public const string NodesFile = "Data\\VrmlParser\\Nodes.wrl";

		public const string TexturesFolder = "Textures";

		/// <summary>
		/// The VRML keywords that define and reuse a named node, and the one for an empty node
		/// value.
		/// </summary>
		public const string Def = "DEF";

		public const string Use = "USE";

		public const string Null = "NULL";

		/// <summary>
		/// Uses the file-dialog filter format: a description, a pipe, then semicolon-separated
		/// patterns for .wrl and .wrz files.
		/// </summary>
		public const string FileFilter = "VRML97 files (*.wrl *.wrz)|*.wrl;*.wrz";

		public const string Vrml97Version = "VRML97";

		/// <summary>
		/// The private constructor stops the class from being instantiated, so it is only used
		/// through its constants.
		/// </summary>
		private VrmlFieldNames()
		{
		}
	}
}
