/*
 * Holds the room editor's panels, function panels and dialogs, each created on first access and
 * kept in a static field that every later access returns. Function panels build their content
 * panels through these same getters, so touching a function panel also creates its content. The
 * two material contents come from MaterialPanel rather than from fields of their own. Dialogs are
 * reused between showings, so anything InitForm does not reset carries over.
 */
using App.Encoding;
using App.Import;

namespace App.RoomEditor
{
    internal static class View3DResources
    {
        private static ViewTabPage s_viewPanel;
        private static AdvancedTabPage s_advancedPanel;
        private static MaterialPanel s_materialPanel;
        private static SunSkyTabPage s_sunSkyTabPage;
        private static DiagnosticsPanel s_diagnosticsPanel;
        private static Properties3DControl s_properties3DControl;
        private static FunctionPanel s_viewFunctionPanel, s_advancedFunctionPanel, s_advancedMaterialFunctionPanel, s_diagnosticsFunctionPanel, s_sunSkyFunctionPanel;
        private static SavePictureForm s_savePicturesDialog;
        private static SaveVideoDialog s_saveVideoDialog;
        private static ImportDialog s_importDialog;
        private static RenderingStyleDialog s_renderingStyleDialog;
        private static PictureWatermarkForm s_pictureWatermarkForm;
        private static SaveToTemplatesDialog s_saveToTemplatesDialog;
        private static ImportEnvironmentDialog s_importEnvironmentDialog;
        private static TextureBoxMappingDialog s_textureBoxMappingDialog;
        private static TakeUltraFrameDialog s_takeUltraFrameDialog;
        private static ViewerExportForm s_viewerExportForm;
        private static RegionTextureMappingDialog s_regionTextureMappingDialog;

        /// <summary>
        /// Set from outside; unlike the other members it is never created here.
        /// </summary>
        public static PickableView MainView { get; set; }

        /// <summary>
        /// Each getter builds its object on the first read and returns the stored instance
        /// afterwards.
        /// </summary>
        public static ViewTabPage ViewPanel => s_viewPanel ?? (s_viewPanel = new ViewTabPage());
        public static AdvancedTabPage AdvancedPanel => s_advancedPanel ?? (s_advancedPanel = new AdvancedTabPage());
        public static MaterialPanel MaterialPanel => s_materialPanel ?? (s_materialPanel = new MaterialPanel());
        /// <summary>
        /// Not cached here: it is read from MaterialPanel on every access, which creates
        /// MaterialPanel first if needed.
        /// </summary>
        public static SimpleMaterialTabPageContent SimpleMaterialTabPageContent => MaterialPanel.SimpleContent;
        public static AdvancedMaterialTabPageContent AdvancedMaterialTabPageContent => MaterialPanel.AdvancedContent;
        public static SunSkyTabPage SunSkyTabPage => s_sunSkyTabPage ?? (s_sunSkyTabPage = new SunSkyTabPage());
        public static DiagnosticsPanel DiagnosticsPanel => s_diagnosticsPanel ?? (s_diagnosticsPanel = new DiagnosticsPanel());
        public static Properties3DControl Properties3DControl => s_properties3DControl ?? (s_properties3DControl = new Properties3DControl());

        /// <summary>
        /// Each function panel wraps the cached content panel under the given title.
        /// </summary>
        public static FunctionPanel ViewFunctionPanel => s_viewFunctionPanel ?? (s_viewFunctionPanel = new FunctionPanel("View", ViewPanel));
        public static FunctionPanel AdvancedFunctionPanel => s_advancedFunctionPanel ?? (s_advancedFunctionPanel = new FunctionPanel("Advanced", AdvancedPanel));
        public static FunctionPanel AdvancedMaterialFunctionPanel => s_advancedMaterialFunctionPanel ?? (s_advancedMaterialFunctionPanel = new FunctionPanel("Material", MaterialPanel));
        public static FunctionPanel DiagnosticsFunctionPanel => s_diagnosticsFunctionPanel ?? (s_diagnosticsFunctionPanel = new FunctionPanel("Diagnostics", DiagnosticsPanel));
        public static FunctionPanel SunSkyFunctionPanel => s_sunSkyFunctionPanel ?? (s_sunSkyFunctionPanel = new FunctionPanel("Sun & sky", SunSkyTabPage));

        public static SavePictureForm SavePicturesDialog => s_savePicturesDialog ?? (s_savePicturesDialog = new SavePictureForm());
        /// <summary>
        /// Because the instance is reused, codec, frame size and timing stay as the user last left
        /// them, while InitForm resets the file name on each showing.
        /// </summary>
        public static SaveVideoDialog SaveVideoDialog => s_saveVideoDialog ?? (s_saveVideoDialog = new SaveVideoDialog());
        public static ImportDialog ImportDialog => s_importDialog ?? (s_importDialog = new ImportDialog());
        public static RenderingStyleDialog RenderingStyleDialog => s_renderingStyleDialog ?? (s_renderingStyleDialog = new RenderingStyleDialog());
        /// <summary>
        /// The preview uses whatever OriginalImage was last set on this shared instance.
        /// </summary>
        public static PictureWatermarkForm PictureWatermarkForm => s_pictureWatermarkForm ?? (s_pictureWatermarkForm = new PictureWatermarkForm());
        public static SaveToTemplatesDialog SaveToTemplatesDialog => s_saveToTemplatesDialog ?? (s_saveToTemplatesDialog = new SaveToTemplatesDialog());
        public static ImportEnvironmentDialog ImportEnvironmentDialog => s_importEnvironmentDialog ?? (s_importEnvironmentDialog = new ImportEnvironmentDialog());
        public static TextureBoxMappingDialog TextureBoxMappingDialog => s_textureBoxMappingDialog ?? (s_textureBoxMappingDialog = new TextureBoxMappingDialog());
        public static TakeUltraFrameDialog TakeUltraFrameDialog => s_takeUltraFrameDialog ?? (s_takeUltraFrameDialog = new TakeUltraFrameDialog());
        public static ViewerExportForm ViewerExportForm => s_viewerExportForm ?? (s_viewerExportForm = new ViewerExportForm());
        public static RegionTextureMappingDialog RegionTextureMappingDialog => s_regionTextureMappingDialog ?? (s_regionTextureMappingDialog = new RegionTextureMappingDialog());
    }
}
