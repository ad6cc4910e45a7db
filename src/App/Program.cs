/*
 * Starts the application by loading saved user settings, creating a new main document, applying
 * rendering settings, running two modules' init hooks, then running the main form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using App.RoomEditor;
using Priteza.Datamodel.Document;
using Priteza.Framework;

namespace App
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainForm());
        }

        public static MainPritezaForm CreateMainForm()
        {
            if (File.Exists(Get.PritezaSettings.UserSettingsFile))
                Get.PritezaSettings.CurrentUserSettings.Load(Get.PritezaSettings.UserSettingsFile);
            Get.DocumentManager.MainDocument = Document.CreateNew();
            App.Materials.RenderingModeSelector.Instance.ApplyRenderingSettings();
            new PritezaControlsModule().ResourceInitCompleted();
            new View3DModule().ResourceInitCompleted();
            // The form's constructor reads the managers' current state straight away, so
            // everything set up above appears at once; later changes arrive through events.
            return new MainPritezaForm();
        }
    }
}
