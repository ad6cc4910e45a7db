using System;
using System.IO;
using System.Windows.Forms;
using App.RoomEditor;
using Priteza.Datamodel.Document;
using Priteza.Framework;

namespace App
{
    /// <summary>
    /// The program's start: reads the user's settings file, creates the framework's services, a new document,
    /// the rendering mode for the adapter and the 3D view module, then runs the main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainForm());
        }

        /// <summary>Starts the services on a new document and builds the main window.</summary>
        public static MainPritezaForm CreateMainForm()
        {
            if (File.Exists(Get.PritezaSettings.UserSettingsFile))
                Get.PritezaSettings.CurrentUserSettings.Load(Get.PritezaSettings.UserSettingsFile);
            Get.DocumentManager.MainDocument = Document.CreateNew();
            App.Materials.RenderingModeSelector.Instance.ApplyRenderingSettings();
            new PritezaControlsModule().ResourceInitCompleted();
            new View3DModule().ResourceInitCompleted();
            return new MainPritezaForm();
        }
    }
}
