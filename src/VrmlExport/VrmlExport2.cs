/*
 * Holds the state for a VRML export: a target path, a header, the collected nodes, and a writer
 * and texture-folder settings that all instances share. The path-only constructor just prepares a
 * default header. The other constructor leaves the object unset unless the path is non-null, the
 * file exists and a writer is given; it then stores the writer and reads the file.
 */
using System.IO;
using Priteza.Framework.UI;

namespace VrmlExport
{
	public partial class VrmlExport2
	{
		private string filePath;

		private VrmlHeader header;

		/// <summary>
		/// This field is static, so the most recently supplied writer is the one every instance
		/// uses.
		/// </summary>
		private static Vrml.Writing.ValueWriter writer;

		private static string textureFolderName;

		private static string texturesDirectory;

		private VrmlCollections.NodeList nodes = new VrmlCollections.NodeList();

		private string FilePath
		{
			get
			{
				return this.filePath;
			}
		}

		private VrmlHeader Header
		{
			get
			{
				return this.header;
			}
		}

		private static Vrml.Writing.ValueWriter Writer
		{
			get
			{
				return VrmlExport2.writer;
			}
		}

		public static string TextureFolderName
		{
			get
			{
				return VrmlExport2.textureFolderName;
			}
		}

		public static string TexturesDirectory
		{
			get
			{
				return VrmlExport2.texturesDirectory;
			}
		}

		internal VrmlCollections.NodeList Nodes
		{
			get
			{
				return this.nodes;
			}
		}

		public VrmlExport2(string path)
		{
			this.filePath = path;
			this.header = new VrmlHeader();
		}

		public VrmlExport2(string path, Vrml.Writing.ValueWriter valueWriter)
		{
			if (path == null)
			{
				return;
			}
			if (!File.Exists(path))
			{
				return;
			}
			if (valueWriter == null)
			{
				return;
			}
			this.filePath = path;
			VrmlExport2.writer = valueWriter;
			this.ReadFile(path);
		}

		public void CreateTextureFolder(string path)
		{
			try
			{
				// For example, "C:\out\scene.wrl" gives the folder name "scene_textures\".
				VrmlExport2.textureFolderName = Path.GetFileNameWithoutExtension(path) + "_textures\\";
				VrmlExport2.texturesDirectory = Path.GetDirectoryName(path);
				if (!VrmlExport2.texturesDirectory.EndsWith("\\"))
				{
					VrmlExport2.texturesDirectory += "\\";
				}
				// This replaces the value built above with the combined path, so the example gives
				// "C:\out\scene_textures".
				VrmlExport2.texturesDirectory = Path.Combine(Path.GetDirectoryName(path), VrmlExport2.textureFolderName.TrimEnd('\\'));
				new DirectoryInfo(VrmlExport2.TexturesDirectory).Create();
			}
			catch (IOException ex)
			{
				// Only an IOException is caught and shown in an error box. Any other exception
				// propagates to the caller.
				PritezaMessageBox.Show(VrmlStrings.ResourceStrings.CreateFolderError + "\n" + ex.Message, PritezaMessageBoxTypes.Error);
			}
		}
	}
}
