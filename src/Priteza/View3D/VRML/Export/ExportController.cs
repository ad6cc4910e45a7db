/*
 * Exports the current level to a VRML file through a single shared instance that acts as the
 * acceptor of a LevelWrapper. ShowExportDialog stores the target name in ExportFileName and opens
 * the shared dialog. Export then builds a VrmlExport2 over a writer that is opened on
 * ExportFileName, not on the sFile argument, and passes the camera if one exists. It then
 * processes the current level, which calls back into AddObjectGroup and AddLight, and finally
 * calls End. The query overrides return false, and the remove, transform, camera, sun and sky
 * overrides do nothing.
 */
using Priteza.View3D.VRML.Library.Files;


using Priteza.Wrapper3D; 

using System.Collections.Generic;
using Priteza.Geom3D;

using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Lights;

using VRMLLib = Priteza.View3D.VRML.Library;

using Priteza.Datamodel.Architect;

using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.Datamodel.Common;
using Vrml.Writing;
using VrmlExport;



namespace Priteza.View3D.VRML.Export
{
	public partial class ExportController: AbstractWrapperObjectAccepter
	{
		#region Construction / Destruction

		private static ExportController _instance;
		private LevelWrapper _levelWrapper;

		private ExportController()
		{
            _levelWrapper = new LevelWrapper();
			// Registers this controller as the wrapper's acceptor, so that ProcessLevel in Export
			// delivers geometry and lights to the overrides below.
			_levelWrapper.Acceptor = this;
		}

		/// <summary>
		/// Singlton
		/// </summary>
		public static ExportController Instance
		{
			get
			{
				// The instance is created on first access and reused afterwards.
				if (_instance == null)
				{
					_instance = new ExportController();
				}
				return _instance;
			}
		}

		#endregion


		System.IO.StreamWriter _writer;
		public System.IO.StreamWriter Writer
		{
			get
			{
				return _writer;
			}
			set
			{
				_writer = value;
			}
		}

		VrmlExport2 _exporter;
		public VrmlExport2 Exporter
		{
			get
			{
				return _exporter;
			}
			set
			{
				_exporter = value;
			}
		}

		#region Static Dialog
		static ExportDialog _mExportDialog = new ExportDialog();
		public static ExportDialog Dialog
		{
			get
			{
				return _mExportDialog;
			}
		}
		#endregion

		public ValueWriter CreateExportWriter(VRMLLib.Files.FileFormat type )
		{
			ValueWriter file;
			// Any format not listed falls back to TrackingWriter, the same writer used for
			// WithFormatting.
			switch (type)
			{
				case VRMLLib.Files.FileFormat.WithFormatting:
					file  = new TrackingWriter(ExportFileName);
					break;
				case VRMLLib.Files.FileFormat.WithoutFormatting:
					file = new PlainWriter(ExportFileName);
					break;
				case VRMLLib.Files.FileFormat.Compressed:
						file = new GZipWriter(ExportFileName);
					break;
				default:
					file = new TrackingWriter(ExportFileName);
					break;
			}
		   
			return file;
		}

		public void Export(string sFile,VRMLLib.Files.FileFormat curFormat)
		{
			using (new WaitCursor())
			{
				// Tessellation is switched off before the level is walked, so the setting applies
				// to every group this export receives.
				_levelWrapper.SurfaceProcessor.UseTessellation =  false;
				Exporter = new VrmlExport2(sFile, CreateExportWriter(curFormat));

				// The camera is optional and is set only when one exists.
				if (Get.Camera != null)
				{
					Exporter.SetCamera(Get.Camera);
				}
                _levelWrapper.ProcessLevel(Get.CurLevel);
				
				// End runs only after ProcessLevel has delivered every group and light.
				Exporter.End();
			}
		}
		 string ExportFileName { get; set; }
		public void ShowExportDialog(string sFile)
		{

			ExportFileName = sFile;
			Dialog.ShowDialog(OnShown);

		}	
		#region Public Methods
		/// <summary>
		/// geometry - объекты , association - группа
		/// </summary>
		public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
		{
			// An invisible group is skipped as a whole, and none of its objects are exported.
			if (!association.Visible)
				return;

			foreach (var wrapperObject in geometry)
			{

				Exporter.AddObject(wrapperObject, geometry.Transform);
				

			}

		}

		public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
		{	

			if (!association.Visible)
				return;

		

			// The group's matrix is multiplied by initialTransform in this order, and swapping the
			// operands can give a different result because matrix products are not commutative.
			Matrix4D transform = geometry.Transform.BuildMatrix();
			transform = transform * initialTransform.BuildMatrix();

			foreach (var wrapperObject in geometry)
			{

				// Every object in the group gets the same combined matrix.
				Exporter.AddObject(wrapperObject,transform );

			}
		}

		public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visible)
		{            
			return false;
		}
		public override void AddLight(ICommonLightPropertiesProvider light)
		{
			// SpotLight is tested first so that it goes to AddSpotLight and not to the general
			// Light branch. Providers that are neither type are ignored.
			if (light is SpotLight)
				Exporter.AddSpotLight((Light)light);
			else if (light is Light)
				Exporter.AddLight((Light)light);
		}

		public override bool Contains(AbstractChild key)
		{
			return false;
		}

		public override bool ContainsLight(ICommonLightPropertiesProvider light)
		{
			return false;
		}

		public override void RemoveObjectGroupByKey(AbstractChild key)
		{

		}

		// RemoveAll - общий метод для очистки всех объектов сцены
		public override void RemoveAll()
		{
		}

		public override void RemoveAllLights()
		{
		}



		#region corrector

		public override bool CheckVisibility(AbstractChild key)
		{


			return false;
		}

		public override void SetCamera(Priteza.Geom3D.Camera camera)
		{
		}

		public override void SetSun(Priteza.Datamodel.Architect.Lights.Sun sun)
		{
		}

		public override void SetSky(Priteza.Datamodel.Architect.Lights.Sky sky)
		{
		}
		#endregion

		public override void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform)
		{
		}


		public override bool RemoveLight(ICommonLightPropertiesProvider light)
		{
			return false;
		}

		#endregion
	}
}
