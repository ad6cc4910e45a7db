/*
 * Wires the 3D view into the host application as a module. Once resources finish initialising, it
 * registers its view panels and then a table of named operations, each a signature string bound to
 * a handler that takes an object array and returns an object. Many handlers check argument count
 * and types, report problems through ErrorManager and return null, then forward to dialogs, panels
 * or commands held in View3DResources. Curtain setting events recompute curtain visibility from
 * user settings and consultation mode. Viewpoint names are localised in two steps: each viewpoint
 * type's static default name is set first, then the descriptions of viewpoints already in the
 * document are rewritten.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.View3D.VRML.Export;
using App.Commands;
using App.Materials;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.Module.Resource;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using Priteza.View3D;
using Priteza.Wrapper3D;
using Vrml.Formats;
using EditCommands;

namespace App.RoomEditor
{
    
    internal partial class View3DModule : AbstractModule
    {

        /// <summary>
        /// Key under which UpdateState3DView is registered. It is the same literal used at
        /// registration, so callers can run the operation through this constant; changing either
        /// string alone would make lookups through the constant miss.
        /// </summary>
        public const string UpdateState3DViewOperation = "OperationUpdateState3DView";

        /// <summary>
        /// Main 3D panel, registered both as the MAINVIEW/3DVIEW view panel and as a control
        /// resource. UpdateCurtains checks it for null before use, while EnsureSupportedToolType
        /// reads it directly.
        /// </summary>
        private readonly ViewPanel3DWithCurtains viewPanel3D;

        /// <summary>
        /// Curtains show only while the user setting is on and the UI is not in consultation mode.
        /// For example, with the setting on but consultation mode active, the curtains are hidden.
        /// </summary>
        private void OnCurtainsSettingChanged(
                    object sender,
        EventArgs e)
        {
            this.UpdateCurtains(Get.PritezaSettings.CurrentUserSettings.ShowView3DCurtains && !Get.UIManager.ConsultationMode);
        }

        /// <summary>
        /// Runs the same recomputation while the setting is changing. It never sets e.Cancel, so
        /// the change always goes ahead.
        /// </summary>
        private void OnCurtainsSettingChanging(
                    object sender,
        CancelEventArgs e)
        {
            this.UpdateCurtains(Get.PritezaSettings.CurrentUserSettings.ShowView3DCurtains && !Get.UIManager.ConsultationMode);
        }

        /// <summary>
        /// Does nothing when the panel is null. Otherwise it either shows the curtains, sized from
        /// the global picture size setting, or hides them.
        /// </summary>
        private void UpdateCurtains(
                    bool show)
        {
            ViewPanel3DWithCurtains panel = this.viewPanel3D;
            if (panel != null)
            {
                if (show)
                {
                    this.ShowCurtains(panel, Get.PritezaSettings.CurrentUserSettings.GlobalPictureSize);
                }
                else
                {
                    this.HideCurtains(panel);
                }
            }
        }

        /// <summary>
        /// Registers the main 3D panel and the function panels under path-like keys. The advanced
        /// view function panel is not registered in lite mode; every other panel is registered
        /// unconditionally.
        /// </summary>
        private void RegisterViewPanels()
        {
            Get.ViewPanelManager.RegisterViewPanel("MAINVIEW/3DVIEW", this.viewPanel3D);
            Get.ViewPanelManager.RegisterViewPanel("FUNCPANEL/VIEW/VIEW", View3DResources.ViewFunctionPanel);
            if (!Get.UIManager.IsLiteMode)
            {
                Get.ViewPanelManager.RegisterViewPanel("FUNCPANEL/VIEW/ADVANCED", View3DResources.AdvancedFunctionPanel);
            }
            Get.ViewPanelManager.RegisterViewPanel("FUNCPANEL/VIEW/MATERIAL/ADVANCED", View3DResources.AdvancedMaterialFunctionPanel);
            Get.ViewPanelManager.RegisterViewPanel("FUNCPANEL/VIEW/RT3DDIAGNOSTICS", View3DResources.DiagnosticsFunctionPanel);
            Get.ViewPanelManager.RegisterViewPanel("FUNCPANEL/VIEW/LIGHT/INNER/SUNSKY", View3DResources.SunSkyFunctionPanel);
        }

        
        /// <summary>
        /// Base initialisation runs first, then the panels, then the operations. As a result, every
        /// operation registered here becomes available only after the panels it may drive are
        /// registered.
        /// </summary>
        public override void ResourceInitCompleted()
        {
            base.ResourceInitCompleted();
            this.RegisterViewPanels();
            this.RegisterOperations();
        }

        /// <summary>
        /// Each entry binds a signature string to a handler and a description; that string is the
        /// lookup key later passed to Get.OperationManager.Execute, as SaveVideo does with another
        /// module's operation. Handlers whose signature says void still return null, because every
        /// handler must return an object.
        /// </summary>
        private void RegisterOperations()
        {
            // The signature names a GroupObject parameter, but the handler also accepts a
            // MuralCollection or any other object as the second argument.
            Get.OperationManager.Register(
                new Operation( "void ExportToDXF3D(string filename, GroupObject group)", ExportToDxf3D , "Exports to DXF format file the specified group or entire level"));
            Get.OperationManager.Register(
                new Operation( "void ExportToVRML()",
                ExportToVrml ,
                "Exports to VRML format"));
            Get.OperationManager.Register(
                new Operation( "Object3D ImportVRMLObject(string fileName)",
                ImportVrmlObject,
                "Loads VRML object"));
            Get.OperationManager.Register(
                new Operation( "void Set3DTiles(bool use3DTiles)",
                Set3DTiles ,
                "Sets property to wrapper to show/hide 3D tiles"));
            Get.OperationManager.Register(
                new Operation( "void MoveCameraToViewpoint(Viewpoint startViewpoint, Viewpoint endViewpoint)",
                this.MoveCameraToViewpoint,
                "Move To Viewpoint"));
            Get.OperationManager.Register(
                new Operation( "void StopAnimator(void)",
                this.StopAnimator,
                "Stop animator"));
            Get.OperationManager.Register(
                new Operation( "void SavePictureWithDialog(void)",
                this.SavePictureWithDialog ,
                "Opens save picture dialog"));
            Get.OperationManager.Register(
                new Operation( "void ExportViewerFile()",
                ExportViewerFile,
                "Exports to viewer file format"));
            Get.OperationManager.Register(
                new Operation( "DialogResult View3D::ShowPictureWatermarkForm(Image)",
                ShowPictureWatermarkForm,
                "Shows Picture Watermark Form"));
            Get.OperationManager.Register(
                new Operation( "Bitamp[] View3D::CreateCubicPanorama(int width, int height, RenderQuality renderQuality, ProgressHandler progressHandler)",
                CreateCubicPanorama,
                "CreateCubicPanorama"));
            Get.OperationManager.Register(
                new Operation( "View3D::Bitmap CreatePanoramaPreview(int width, int height, float tilt, float pan, float fov, RenderQuality renderQuality)",
                CreatePanoramaPreview,
                "Create panorama preview"));
            Get.OperationManager.Register(
                new Operation( "void AnimateElement(RoomElement roomElement)",
                AnimateElement     ,
                "Animate Element"));
            Get.OperationManager.Register(
                new Operation( "void AnimateAllElements()",
                AnimateAllElements,
                "Animate All Element"));
            Get.OperationManager.Register(
                new Operation( "void FlyAroundRoom()",
                FlyAroundRoom,
                "Fly around the room"));
            Get.OperationManager.Register(
                new Operation( "View3D::void HideElement()",
                HideElement,
                "Hide element"));
            Get.OperationManager.Register(
                new Operation( "View3D::void UnhideLastElement()",
                UnhideLastElement,
                "Unhide last element"));
            Get.OperationManager.Register(
                new Operation( "View3D::void HideWall()",
                HideWall,
                "Hide wall"));
            Get.OperationManager.Register(
                new Operation( "View3D::void UnhideLastWall()",
                UnhideLastWall,
                "Unhide last wall"));
            Get.OperationManager.Register(
                new Operation( "View3D::void ShowHiddenWalls()",
                ShowHiddenWalls,
                "Show hidden walls"));
            Get.OperationManager.Register(
                new Operation( "View3D::void ShowHiddenObjects()",
                ShowHiddenObjects,
                "Show hidden objects"));
            Get.OperationManager.Register(
                new Operation( "View3D::void SetCurLevelCeilVisibility(bool visible)",
                SetCurLevelCeilVisibility,
                "Set curent level ceil visibility"));
            Get.OperationManager.Register(
                new Operation( "View3D::void Main3DViewDrawSceneImmediately()",
                Main3DViewDrawSceneImmediately,
                "Main 3D view draw scene immediately"));
            Get.OperationManager.Register(
                new Operation( "View3D::void TakeUltraFrame()",
                TakeUltraFrame,
                "Main 3D view draws scene with Ultra quality settings"));
            Get.OperationManager.Register(
                new Operation( "View3D::Bitmap GenerateBitmapFromActual3DView(int width, int height)",
                GenerateBitmapFromActual3DView,
                "Create bitmap from actual 3D viewpoint"));
            // Registered with an empty description under the literal held by
            // UpdateState3DViewOperation.
            Get.OperationManager.Register(
                new Operation( "OperationUpdateState3DView",
                UpdateState3DView,
                ""));
            Get.OperationManager.Register(
                new Operation( "View3D::object GetPickedObject(Point3D, Vector3D)",
                GetPickedObject,
                "Gets picked object"));
            Get.OperationManager.Register(
                new Operation( "View3D::Bitmap GenerateNormalMapWithChamfer(SizeF, double, SizeF, Area)",
                GenerateNormalMapWithChamfer,
                ""));
            Get.OperationManager.Register(
                new Operation( "View3D::bool IsDirectX11Available()",
                IsDirectX11Available,
                ""));
            Get.OperationManager.Register(
                new Operation( "View3D.Controls::void SetEnvironment()",
                SetEnvironment,
                "Sets specified sky object as environment"));
            Get.OperationManager.Register(
                new Operation( "View3D.Controls::void SaveVideo()",
                SaveVideo,
                "Save Video"));
            Get.OperationManager.Register(
                new Operation( "View3D.Controls::void OpenVR()",
                OpenVR,
                "Open VR"));
            Get.OperationManager.Register(
                new Operation( "View3D.Controls::void TranslateDocumentViewpointNames()",
                TranslateDocumentViewpointNames,
                "TranslateDocumentViewpointNames"));
            Get.OperationManager.Register(
                new Operation( "View3D::string GetViewProjectionInfoString()",
                GetViewProjectionInfoString,
                "Get View*Projection Info String"));
            Get.OperationManager.Register(
                new Operation( "void SavePictureWithoutDialog(void)",
                this.SavePictureWithoutDialog,
                "Save picture"));
        }

        /// <summary>
        /// Ignores its arguments and returns the advanced-rendering support flag, boxed as an
        /// object.
        /// </summary>
        private static object IsDirectX11Available(
                    object[] args)
        {
            return RenderingModeSelector.IsAdvancedRenderingSupported();
        }

        /// <summary>
        /// Expects exactly four arguments: a size, a chamfer value, a joint size and an Area. The
        /// first three are unboxed with casts, so any other type throws. The Area is read with as,
        /// so a non-Area argument becomes null.
        /// </summary>
        private static object GenerateNormalMapWithChamfer(
                    object[] args)
        {
            if (args.Length != 4)
            {
                ErrorManager.Report("3DView::ModuleImpl::GenerateTileNormalMapWithChamfer", "wrong lenght of parameters", true, true, "");
                return null;
            }

            SizeF sizeF = (SizeF)args[0];
            double chamfer = (double)args[1];
            SizeF joint = (SizeF)args[2];
            Area area = args[3] as Area;
            // The pixel size is the float size rounded per axis; for example, 19.6 by 30.4 gives
            // 20 by 30. Math.Round's default banker's rounding turns 20.5 into 20 and 21.5 into
            // 22.
            return SurfaceProcessor.CreateNormalMapWithRoundChamferForTile(sizeF.Width, sizeF.Height, chamfer, 1.0, new Size((int)Math.Round(sizeF.Width), (int)Math.Round(sizeF.Height)), joint, area);
        }

        private static object SetCurLevelCeilVisibility(
                    params object[] args)
        {
            // The first argument must be a boxed bool. It is passed along with the fixed values
            // true and null.
            CeilingVisibility.SetCurrentLevelCeilingVisibility((bool)args[0], true, null);
            return null;
        }

        /// <summary>
        /// Creates a fresh command on every call and clicks it with a null sender and empty event
        /// args, so this module keeps nothing between hide and unhide calls. The five handlers
        /// below follow the same pattern with their own command types.
        /// </summary>
        private static object HideElement(
                    params object[] args)
        {
            ((IClickCommand)new HideElementCommand()).Click(null, EventArgs.Empty);
            return null;
        }

        private static object UnhideLastElement(
                    params object[] args)
        {
            ((IClickCommand)new UnhideLastElementCommand()).Click(null, EventArgs.Empty);
            return null;
        }

        private static object UnhideLastWall(
                    params object[] args)
        {
            ((IClickCommand)new UnhideLastWallCommand()).Click(null, EventArgs.Empty);
            return null;
        }

        private static object HideWall(
                    params object[] args)
        {
            ((IClickCommand)new HideWallCommand()).Click(null, EventArgs.Empty);
            return null;
        }

        private static object ShowHiddenObjects(
                    params object[] args)
        {
            ((IClickCommand)new ShowHiddenObjectsCommand()).Click(null, EventArgs.Empty);
            return null;
        }

        private static object ShowHiddenWalls(
                    params object[] args)
        {
            ((IClickCommand)new ShowHiddenWallsCommand()).Click(null, EventArgs.Empty);
            return null;
        }

        /// <summary>
        /// Turns the 3D tiles setting on or off from its first argument.
        /// </summary>
        private static object Set3DTiles(
                    params object[] args)
        {
            bool use3DTiles;
            try
            {
                // Unboxing to bool throws InvalidCastException for a non-bool argument. Only that
                // exception is caught and reported, and the setting is then left unchanged.
                use3DTiles = (bool)args[0];
            }
            catch (InvalidCastException ex)
            {
                ErrorManager.Report("3DView::ModuleImpl::Set3DTiles", "First parameter must be of boolean type", ex, "", true);
                return null;
            }

            // The wait cursor stays up only while the setting is assigned. The using block removes
            // it afterwards, even if the setter throws.
            using (new WaitCursor())
            {
                Get.PritezaSettings.Use3DTiles = use3DTiles;
            }

            return null;
        }

        /// <summary>
        /// Needs exactly two arguments: a file name string and the thing to export. A null array, a
        /// wrong count or a non-string name is reported, and nothing is exported.
        /// </summary>
        private static object ExportToDxf3D(
                    params object[] args)
        {
            if (args == null || args.Length != 2)
            {
                ErrorManager.Report("3DView::ExportToDXF", "Wrong parameters specified", true, true, "");
                return null;
            }

            string fileName = args[0] as string;
            if (fileName == null)
            {
                ErrorManager.Report("3DView::ExportToDXF", "First parameter must be a string which specifies a name of the file", true, true, "");
                return null;
            }

            // MuralCollection is tested before GroupObject, and each goes to its typed Export
            // overload. Anything else, including a null second argument (since is yields false for
            // null), goes to the call with an object-typed argument.
            if (args[1] is MuralCollection)
            {
                DxfExporter.Export(fileName, args[1] as MuralCollection);
                return null;
            }

            if (args[1] is GroupObject)
            {
                DxfExporter.Export(fileName, args[1] as GroupObject);
                return null;
            }

            DxfExporter.Export(fileName, args[1]);
            return null;
        }

        /// <summary>
        /// Requires exactly one argument. A non-string becomes a null file name through as and is
        /// passed to the export dialog unchanged.
        /// </summary>
        private static object ExportToVrml(
                    params object[] args)
        {
            if (args.Length != 1)
            {
                ErrorManager.Report("3DView::ExportToVRML", "Wrong parameters specified", true, true, "");
                return null;
            }

            string fileName = args[0] as string;
            ExportController.Instance.ShowExportDialog(fileName);
            return null;
        }

        /// <summary>
        /// Imports a VRML97 file and returns the resulting object. Callers get null both for bad
        /// arguments and for an import that produced nothing.
        /// </summary>
        private static object ImportVrmlObject(
                    params object[] args)
        {
            if (args == null || args.Length != 1)
            {
                ErrorManager.Report("3DView::ImportVRMLObject", "Wrong parameters specified", true, true, "");
                return null;
            }

            string fileName = args[0] as string;
            if (fileName == null)
            {
                ErrorManager.Report("3DView::ImportVRMLObject", "First parameter must be file name (string)", true, true, "");
                return null;
            }

            Object3D object3D = Vrml97Format.Import(fileName);
            // Post-processing runs only on a non-null import result.
            if (object3D != null)
            {
                Vrml97Format.PostProcess(object3D);
            }

            return object3D;
        }

        /// <summary>
        /// Takes at least two arguments and ignores any extras. Both must be Viewpoint instances,
        /// start first and end second, before the advanced panel moves the camera between them.
        /// </summary>
        private object MoveCameraToViewpoint(
                    params object[] args)
        {
            if (args == null || args.Length < 2)
            {
                ErrorManager.Report("View3D::MoveToViewpoint", "Wrong parameters specified", true, true, "");
                return null;
            }

            Viewpoint viewpoint = args[0] as Viewpoint;
            if (viewpoint == null)
            {
                ErrorManager.Report("View3D::MoveToViewpoint", "First parameter is not ViewpointCollection", true, true, "");
                return null;
            }

            Viewpoint viewpoint2 = args[1] as Viewpoint;
            if (viewpoint2 == null)
            {
                ErrorManager.Report("View3D::MoveToViewpoint", "First parameter is not ViewpointCollection", true, true, "");
                return null;
            }

            View3DResources.AdvancedPanel.MoveCameraToViewpoint(viewpoint, viewpoint2);
            return null;
        }

        /// <summary>
        /// Forwards to the advanced panel's stop handler, with this module as sender and new empty
        /// event args.
        /// </summary>
        private object StopAnimator(
                    params object[] args)
        {
            View3DResources.AdvancedPanel.StopAnimator(this, new EventArgs());
            return null;
        }

        /// <summary>
        /// Opens the advanced panel's save-picture dialog. SavePictureWithoutDialog below calls
        /// SavePicture on the same panel instead.
        /// </summary>
        private object SavePictureWithDialog(
                    params object[] args)
        {
            View3DResources.AdvancedPanel.SavePictureWithDialog();
            return null;
        }

        private object SavePictureWithoutDialog(
                    params object[] args)
        {
            View3DResources.AdvancedPanel.SavePicture();
            return null;
        }

        /// <summary>
        /// Acts only while the 3D panel is current. If the active tool is not one of the listed
        /// types, it switches to V2S; None and every listed type are left unchanged. A new tool
        /// meant to work in the 3D view must be added to this condition, or it is replaced whenever
        /// this runs. Derived classes may override the method.
        /// </summary>
        protected virtual void EnsureSupportedToolType()
        {
            if (this.viewPanel3D.IsCurrent)
            {
                ToolTypes currentToolType = Get.UIManager.CurrentToolType;
                // The inequalities are joined with &&, so the condition is true only when the tool
                // differs from every listed type.
                if (currentToolType != ToolTypes.V2S && currentToolType != ToolTypes.None && currentToolType != ToolTypes.AreaPlacing && currentToolType != ToolTypes.EditorSelect && currentToolType != ToolTypes.EditorSelect2 && currentToolType != ToolTypes.EditorSelectAll && currentToolType != ToolTypes.EditorSelectWall && currentToolType != ToolTypes.EditorSelectBottomWall && currentToolType != ToolTypes.EditorSelectLevelBottomWall && currentToolType != ToolTypes.EditorSelectWallsChildren && currentToolType != ToolTypes.EditorSelectThroughClosedLevels && currentToolType != ToolTypes.EditorDeleteSelect && currentToolType != ToolTypes.EditorSelectThroughClosedLevelsDelete && currentToolType != ToolTypes.OOMPickOffTopSide && currentToolType != ToolTypes.OOMColorPicker && currentToolType != ToolTypes.OOMMotor && currentToolType != ToolTypes.OOMMotorWithCatalogDialog && currentToolType != ToolTypes.OOMDockItem && currentToolType != ToolTypes.OOMObjectPipe && currentToolType != ToolTypes.OOMObjectPipeWithCatalogDialog && currentToolType != ToolTypes.OOMObjectMover && currentToolType != ToolTypes.OOMObjectCopy && currentToolType != ToolTypes.OOMObject && currentToolType != ToolTypes.Object && currentToolType != ToolTypes.Arc && currentToolType != ToolTypes.Spline && currentToolType != ToolTypes.Text && currentToolType != ToolTypes.Dimension && currentToolType != ToolTypes.Breakline && currentToolType != ToolTypes.ElementInArchitect && currentToolType != ToolTypes.Line && currentToolType != ToolTypes.Group && currentToolType != ToolTypes.Door && currentToolType != ToolTypes.Window && currentToolType != ToolTypes.Dock && currentToolType != ToolTypes.DockGroup && currentToolType != ToolTypes.PickOffTopFace && currentToolType != ToolTypes.ColorPicker && currentToolType != ToolTypes.ColorPicker2 && currentToolType != ToolTypes.UVDefiner && currentToolType != ToolTypes.LightPlacing && currentToolType != ToolTypes.AreaModify && currentToolType != ToolTypes.PictureFrame && currentToolType != ToolTypes.LightSourceMover && currentToolType != ToolTypes.DockWithCatalog && currentToolType != ToolTypes.CatalogFilter && currentToolType != ToolTypes.EADSubmenuCalculator && currentToolType != ToolTypes.Station && currentToolType != ToolTypes.Helper && currentToolType != ToolTypes.circularSelection && currentToolType != ToolTypes.Loupe)
                {
                    Get.UIManager.SetCurrentToolType(ToolTypes.V2S);
                }
            }
        }

        /// <summary>
        /// Shows the ultra-frame dialog modally and discards its result.
        /// </summary>
        private static object TakeUltraFrame(
                    params object[] args)
        {
            View3DResources.TakeUltraFrameDialog.ShowDialog();
            return null;
        }

        /// <summary>
        /// Requires exactly one argument. The form's source image becomes null if the argument is
        /// not an Image. The form is then shown modally, and its DialogResult is returned boxed; a
        /// wrong argument count returns null instead.
        /// </summary>
        private static object ShowPictureWatermarkForm(
                    params object[] args)
        {
            if (args == null || args.Length != 1)
            {
                ErrorManager.Report("3DView::ShowPictureWatermarkForm", "Wrong parameters specified", true, true, "");
                return null;
            }

            View3DResources.PictureWatermarkForm.OriginalImage = (args[0] as global::System.Drawing.Image);
            return View3DResources.PictureWatermarkForm.ShowDialog();
        }

        /// <summary>
        /// Requires exactly one argument. A value that is not a Sky is silently ignored; only a Sky
        /// is applied through the sun-and-sky tab page.
        /// </summary>
        private static object SetEnvironment(
                    object[] args)
        {
            if (args == null || args.Length != 1)
            {
                ErrorManager.Report("3DView.Controls::SetEnvironment", "Wrong parameters specified", true, true, "");
                return null;
            }

            Sky sky = args[0] as Sky;
            if (sky != null)
            {
                View3DResources.SunSkyTabPage.SetEnvironment(sky);
            }

            return null;
        }

        /// <summary>
        /// Prepares the movie output folder, then opens the save-video dialog, owned by the control
        /// passed as the single argument.
        /// </summary>
        private static object SaveVideo(
                    object[] args)
        {
            if (args == null || args.Length != 1)
            {
                ErrorManager.Report("3DView.Controls::SaveVideo", "Wrong parameters specified", true, true, "");
                return null;
            }

            // Uses the custom output picture folder when the user enabled it, otherwise the
            // document's video folder.
            string text = Get.PritezaSettings.UseCustomOutputPictureFolder ? Get.PritezaSettings.CustomOutputPictureFolder : DocumentUtils.VideoFolder(Get.Document);
            // An IOException while creating the folder is reported and leaves the path null. The
            // dialog is still shown afterwards, just with no project movie folder.
            try
            {
                if (!Directory.Exists(text))
                {
                    Directory.CreateDirectory(text);
                }
            }
            catch (IOException ex)
            {
                ErrorManager.Report("AdavancedTabpage::GetMoviePath()", ex.Message, true, true, "");
                text = null;
            }

            // On systems whose separator is a backslash, a path that does not already start with
            // two backslashes gets the extended-length prefix; for example, C:\Videos becomes
            // \\?\C:\Videos. UNC paths and a null path are left as they are.
            if (text != null && !text.StartsWith("\\\\") && Path.DirectorySeparatorChar == '\\')
            {
                text = "\\\\?\\" + text;
            }

            View3DResources.SaveVideoDialog.CurrentProjectMovieDir = text;
            // The argument may be any object. A non-Control gives null, so the dialog has no owner
            // and no form is passed to the naming prompt.
            Control control = args[0] as Control;
            // Only for the two customer ids checked here is the user first asked to name an
            // untitled project.
            bool flag3 = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() || Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex();
            if (flag3)
            {
                // The operation's result is unboxed to bool. When it is false, flag4 is true and
                // the method returns before the video dialog is shown.
                bool flag4 = !(bool)Get.OperationManager.Execute("void PritezaControls::AskUserToNameUntitledProjectIfNeeded(Form)", new object[]
                {
                    (control != null) ? control.FindForm() : null
                });
                if (flag4)
                {
                    return null;
                }
            }

            View3DResources.SaveVideoDialog.ShowDialog(control);
            return null;
        }

        
        /// <summary>
        /// Adds three settings objects as property resources, numbered 1 to 3, each with false and
        /// this module as owner.
        /// </summary>
        private void RegisterPropertiesResources()
        {
            base.PropertiesResources.Add(ModuleProperties.Instance, false, this, 1, "not used", "");
            base.PropertiesResources.Add(Priteza.View3D.VRML.Properties.Settings.Default, false, this, 2, "VRML properties", "");
            base.PropertiesResources.Add(Priteza.View3D.Import.Properties.ImportSettings, false, this, 3, "Import properties", "");
        }

        /// <summary>
        /// Registers the shared 3D controls and the module's own 3D panel, numbered 2 to 9 without
        /// repeats. The same viewPanel3D instance registered as a view panel is added here too.
        /// </summary>
        private void RegisterControlResources()
        {
            this.ControlResources.Add(View3DResources.ViewPanel, this, 2, "3DView:View panel", "3DView:View panel");
            this.ControlResources.Add(View3DResources.AdvancedPanel, this, 3, "3DView:Advanced panel", "3DView:Advanced panel");
            this.ControlResources.Add(this.viewPanel3D, this, 4, "3D ViewPanel", "3D ViewPanel");
            this.ControlResources.Add(View3DResources.SimpleMaterialTabPageContent, this, 5, "Simple Material Tab Page Content", string.Empty);
            this.ControlResources.Add(View3DResources.AdvancedMaterialTabPageContent, this, 6, "Advanced Material Tab Page Content", string.Empty);
            this.ControlResources.Add(View3DResources.MaterialPanel, this, 7, "3DView:Material panel", "3DView:Material panel");
            this.ControlResources.Add(View3DResources.SunSkyTabPage, this, 8, "3DView:SunSkyTabPage", "3DView:Sun & Sky tab page");
            this.ControlResources.Add(View3DResources.Properties3DControl, this, 9, "3DView:Properties3DControl", string.Empty);
        }

        /// <summary>
        /// Registers the module's dialogs and forms with distinct numbers from 1 to 15, with gaps.
        /// The VRML export options dialog comes from ExportController rather than View3DResources.
        /// </summary>
        private void RegisterFormResources()
        {
            this.FormResources.Add(View3DResources.SavePicturesDialog, this, 1, "Save pictures dialog", "");
            this.FormResources.Add(View3DResources.SaveVideoDialog, this, 2, "Save video dialog", "");
            base.FormResources.Add(ExportController.Dialog, this, 4, "VRMLExport OptionsDialog", "");
            this.FormResources.Add(View3DResources.ImportDialog, this, 5, "Import dialog", "");
            this.FormResources.Add(View3DResources.RenderingStyleDialog, this, 8, "Rendering Style Dialog", "");
            this.FormResources.Add(View3DResources.PictureWatermarkForm, this, 9, "Picture Watermark Form", "");
            this.FormResources.Add(View3DResources.SaveToTemplatesDialog, this, 10, "Save to templates dialog", "Save to templates dialog");
            this.FormResources.Add(View3DResources.ImportEnvironmentDialog, this, 11, "Import Environment Dialog", "Import Environment Dialog");
            this.FormResources.Add(View3DResources.TextureBoxMappingDialog, this, 12, "Texture Box Mapping Dialog", "Texture Box Mapping Dialog");
            this.FormResources.Add(View3DResources.TakeUltraFrameDialog, this, 13, "Take UltraFrame Dialog", "Take UltraFrame Dialog");
            this.FormResources.Add(View3DResources.ViewerExportForm, this, 14, "PriteZa Viewer Export Form", "PriteZaViewerExportForm");
            this.FormResources.Add(View3DResources.RegionTextureMappingDialog, this, 15, "Region Texture Mapping Dialog", "Sets UVTransform for textured region");
        }

        /// <summary>
        /// Registers the module's localised string table so the ViewerStrings values read elsewhere
        /// in this class come from it.
        /// </summary>
        private void RegisterStringResources()
        {
            base.StringResources.Add(ViewerStrings.Instance, this, 2, "Strings of the 3D View module", "Strings of the 3D View module");
        }

        /// <summary>
        /// Copies the current localised strings into each viewpoint type's static default name.
        /// These are process-wide static fields, so they keep the strings read at call time until
        /// this runs again; viewpoints already in the document are handled by
        /// TranslateDocumentViewpointNames.
        /// </summary>
        private static void SetDefaultViewpointNames()
        {
            CenterViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_CENTER;
            TopViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_TOP;
            FromBestAngleViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_FROM_BEST_ANGLE;
            ToBestAngleViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_TO_BEST_ANGLE;
            ToLargestWallViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_TO_LARGEST_WALL;
            FromLeastWallViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_FROM_LEAST_WALL;
            FromDoorViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_FROM_DOOR;
            CatViewFromDoorViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_CAT_VIEW_FROM_DOOR;
            ToDoorViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_TO_DOOR;
            SideViewOfWashBasin.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_WASH_BASIN;
            SideViewOfWashbasinArmatureViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_WASH_BASIN_ARMATURE;
            WashbasinTopViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_TOP_VIEW_OF_WASHBASIN;
            SideViewOfToiletViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_TOILET;
            SittingOnToiletViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SITTING_ON_TOILET;
            ToiletTopViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_TOP_VIEW_OF_TOILET;
            SideViewOfFlushViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_FLUSH;
            SideViewOfBidetViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_BIDET;
            SideViewOfBidetArmatureViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_BIDET_ARMATURE;
            SideViewOfBathViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_BATH;
            SittingInBathViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SITTING_IN_BATH;
            BathTopViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_TOP_VIEW_OF_BATH;
            SideViewOfBathArmatureViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_BATH_ARMATURE;
            SideViewOfShowerViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_SHOWER;
            SideViewOfShowerArmatureViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_SHOWER_ARMATURE;
            FrontViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_FRONT;
            BackViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_BACK;
            LeftViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_LEFT;
            RightViewpoint.DEFAULT_NAME = ViewerStrings.VIEWPOINT_RIGHT;
        }

        /// <summary>
        /// Rewrites the description of each viewpoint in the current document from the localised
        /// strings, and returns null in every case. The type tests are independent ifs, not
        /// else-ifs, so a viewpoint matching more than one test ends up with the description of the
        /// last match.
        /// </summary>
        private static object TranslateDocumentViewpointNames(
                    params object[] args)
        {
            object result;
            // The null-conditional test covers both a missing document and a document without a
            // viewpoint collection; in either case nothing is changed.
            if (Get.Document?.Viewpoints == null)
            {
                result = null;
            }
            else
            {
                foreach (Viewpoint viewpoint in Get.Document.Viewpoints)
                {
                    if (viewpoint is CenterViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_CENTER;
                    }

                    if (viewpoint is TopViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_TOP;
                    }

                    if (viewpoint is FromBestAngleViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_FROM_BEST_ANGLE;
                    }

                    if (viewpoint is ToBestAngleViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_TO_BEST_ANGLE;
                    }

                    if (viewpoint is ToLargestWallViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_TO_LARGEST_WALL;
                    }

                    if (viewpoint is FromLeastWallViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_FROM_LEAST_WALL;
                    }

                    if (viewpoint is FromDoorViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_FROM_DOOR;
                    }

                    if (viewpoint is CatViewFromDoorViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_CAT_VIEW_FROM_DOOR;
                    }

                    if (viewpoint is ToDoorViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_TO_DOOR;
                    }

                    if (viewpoint is SideViewOfWashBasin)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_WASH_BASIN;
                    }

                    if (viewpoint is SideViewOfWashbasinArmatureViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_WASH_BASIN_ARMATURE;
                    }

                    if (viewpoint is WashbasinTopViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_TOP_VIEW_OF_WASHBASIN;
                    }

                    if (viewpoint is SideViewOfToiletViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_TOILET;
                    }

                    if (viewpoint is SittingOnToiletViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SITTING_ON_TOILET;
                    }

                    if (viewpoint is ToiletTopViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_TOP_VIEW_OF_TOILET;
                    }

                    if (viewpoint is SideViewOfFlushViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_FLUSH;
                    }

                    if (viewpoint is SideViewOfBidetViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_BIDET;
                    }

                    if (viewpoint is SideViewOfBidetArmatureViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_BIDET_ARMATURE;
                    }

                    if (viewpoint is SideViewOfBathViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_BATH;
                    }

                    if (viewpoint is SittingInBathViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SITTING_IN_BATH;
                    }

                    if (viewpoint is BathTopViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_TOP_VIEW_OF_BATH;
                    }

                    if (viewpoint is SideViewOfBathArmatureViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_BATH_ARMATURE;
                    }

                    if (viewpoint is SideViewOfShowerViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_SHOWER;
                    }

                    if (viewpoint is SideViewOfShowerArmatureViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_SIDE_VIEW_OF_SHOWER_ARMATURE;
                    }

                    if (viewpoint is FrontViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_FRONT;
                    }

                    if (viewpoint is BackViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_BACK;
                    }

                    if (viewpoint is LeftViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_LEFT;
                    }

                    if (viewpoint is RightViewpoint)
                    {
                        viewpoint.Description = ViewerStrings.VIEWPOINT_RIGHT;
                    }

                    // A custom viewpoint with a non-empty custom name is left alone. One with an
                    // empty custom name gets a generated name from ViewpointShell only when its
                    // index is zero or more; with index -1, for example, the description is
                    // untouched.
                    if (viewpoint is CustomViewpoint)
                    {
                        CustomViewpoint customViewpoint = (CustomViewpoint)viewpoint;
                        if (string.IsNullOrEmpty(viewpoint.CustomName))
                        {
                            if (customViewpoint.CustomViewpointIndex >= 0)
                            {
                                viewpoint.Description = ViewpointShell.GetName(customViewpoint.CustomViewpointIndex);
                            }
                        }
                    }
                }

                result = null;
            }

            return result;
        }

        /// <summary>
        /// Sets the static defaults before translating the viewpoints already in the document. The
        /// translation ignores its arguments, so an empty array is passed.
        /// </summary>
        private void InitializeViewpointNames()
        {
            View3DModule.SetDefaultViewpointNames();
            View3DModule.TranslateDocumentViewpointNames(Array.Empty<object>());
        }
    }
}
