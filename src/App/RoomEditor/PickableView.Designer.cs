namespace App.RoomEditor;

/// <summary> 
/// Summary description for View3D.
/// </summary>
public partial class PickableView : System.Windows.Forms.UserControl, Priteza.Framework.ModuleCommunications.IObservable, Priteza.Framework.UI.IPickableProvider, Priteza.Framework.UI.IView
{
    #region Фрагмент кода, созданный конструктором форм Windows

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.m_contextMenu3dProperties = new System.Windows.Forms.ContextMenu();
        this.m_menuItemVisualizationEffects = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSeparatorCopyPaste = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemCopy = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemPaste = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemDeleteRegionTiles = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemDelete = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemDeleteWallRegions = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemMergeRegions = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_separatorEditing = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemEditObject = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemMirrorObject = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemMirrorX = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemMirrorY = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemUnjoinSurfaces = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemFitToTileGrid = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemFitToTileGridNearestSides = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemFitObjectToTileGrid = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemFitToFloorTileGrid = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemFitToWallTileGrid = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_separatorRegionFrontBack = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemBringRegionToFront = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSendRegionToBack = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSeparatorOnOff = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemOnOffLight = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemLightDropShadow = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSeparatorGroup = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemGrouping = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemGroup = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemUngroup = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSaveToLibrary = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSaveToDB = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemDivideIntoParts = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemReleaseWater = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemConvertIntoMural = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemCreateLightInsideAperture = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemCreateFocusLightInsideAperture = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemCreateLedBackLightInsideAperture = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemCreateLedCenterLightInsideAperture = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemCreateLedFrontLightInsideAperture = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSeparatorViewpoints = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemTopViewpoint = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemCenterViewpoint = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemLeftViewpoint = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemRightViewpoint = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemBackViewpoint = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemFrontViewpoint = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSideViewWashbasinViewpoint = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSideViewBathViewpoint = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSideViewShowerViewpoint = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSideViewToiletViewpoint = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSideViewBidetViewpoint = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemOtherViewpoints = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSeparator3DSettings = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItem3DSettings = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemReflection = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemShadows = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemGI = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItem3DSettingsSeparator1 = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItem3DTiles = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemBumpedBorders = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItem3DSettingsSeparator2 = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemHighlightSelection = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemIsCurtainsEnabled = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemFullScreen = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSeparatorHideObject = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemShowIn2D = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemChangeOverlapType = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemFlyAroundRoom = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemAnimate = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemHideObject = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemDisableAutohideObject = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemShowHiddenObjectsList = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemShowHiddenObjects = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSwitchOffObjectLight = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSwitchOnObjectLight = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSeparatorShowInBrowser = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemExchangeObjectFromBrowser = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemShowObjectInDatabase = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemShowVariationsOfObject = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemShowVariations = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuSaveTileToDatabase = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemShowTileParquetInBrowser = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSelectTile = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemReplaceTile = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSelectModule = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSelectWallboard = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSeparatorBasket = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemAddToBasket = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemAddAllToBasket = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemAddAllTilesToBasket = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSeparatorProperties = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemShowerDrainSystemProperties = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemTileRegionProperties = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemTexturedRegionProperties = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemProperties = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemAnimateOpenCloseAllObjects = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemCreateContinuousImage = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemCreateContinuousImageVertically = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemCreateContinuousImageHorizontally = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemConvertRegionToTechnical = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemConvertRegionToElectrical = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemConvertRegionToPlumbing = new Priteza.Framework.UI.AdvancedMenuItem();
        this.SuspendLayout();
        // 
        // m_contextMenu3dProperties
        // 
        this.m_contextMenu3dProperties.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.m_menuItemVisualizationEffects,
                                                                        this.m_menuItemSeparatorCopyPaste,
                                                                        this.m_menuItemCopy,
                                                                        this.m_menuItemPaste,
                                                                        this.m_menuItemDeleteRegionTiles,
                                                                        this.m_menuItemDelete,
                                                                        this.m_menuItemDeleteWallRegions,
                                                                        this.m_menuItemMergeRegions,
                                                                        this.m_separatorEditing,
                                                                        this.m_menuItemEditObject,
                                                                        this.m_menuItemMirrorObject,
                                                                        this.m_menuItemUnjoinSurfaces,
                                                                        this.m_menuItemFitToTileGrid,
                                                                        this.m_menuItemCreateContinuousImage,
                                                                        this.m_menuItemConvertRegionToTechnical,
                                                                        this.m_separatorRegionFrontBack,
                                                                        this.m_menuItemBringRegionToFront,
                                                                        this.m_menuItemSendRegionToBack,
                                                                        this.m_menuItemSeparatorOnOff,
                                                                        this.m_menuItemOnOffLight,
                                                                        this.m_menuItemLightDropShadow,
                                                                        this.m_menuItemSeparatorGroup,
                                                                        this.m_menuItemGrouping,
                                                                        this.m_menuItemSaveToLibrary,
                                                                        this.m_menuItemSaveToDB,
                                                                        this.m_menuItemDivideIntoParts,
                                                                        this.m_menuItemReleaseWater,
                                                                        this.m_menuItemConvertIntoMural,
                                                                        this.m_menuItemCreateLightInsideAperture,
                                                                        this.m_menuItemSeparatorViewpoints,
                                                                        this.m_menuItemTopViewpoint,
                                                                        this.m_menuItemCenterViewpoint,
                                                                        this.m_menuItemLeftViewpoint,
                                                                        this.m_menuItemRightViewpoint,
                                                                        this.m_menuItemBackViewpoint,
                                                                        this.m_menuItemFrontViewpoint,
                                                                        this.m_menuItemSideViewWashbasinViewpoint,
                                                                        this.m_menuItemSideViewBathViewpoint,
                                                                        this.m_menuItemSideViewShowerViewpoint,
                                                                        this.m_menuItemSideViewToiletViewpoint,
                                                                        this.m_menuItemSideViewBidetViewpoint,
                                                                        this.m_menuItemOtherViewpoints,
                                                                        this.m_menuItemSeparator3DSettings,
                                                                        this.m_menuItem3DSettings,
                                                                        this.m_menuItemIsCurtainsEnabled,
                                                                        this.m_menuItemFullScreen,
                                                                        this.m_menuItemSeparatorHideObject,
                                                                        this.m_menuItemShowIn2D,
                                                                        this.m_menuItemChangeOverlapType,
                                                                        this.m_menuItemFlyAroundRoom,
                                                                        this.m_menuItemAnimate,
                                                                        this.m_menuItemAnimateOpenCloseAllObjects,
                                                                        this.m_menuItemHideObject,
                                                                        this.m_menuItemShowHiddenObjectsList,
                                                                        this.m_menuItemShowHiddenObjects,
                                                                        this.m_menuItemDisableAutohideObject,
                                                                        this.m_menuItemSwitchOffObjectLight,
                                                                        this.m_menuItemSwitchOnObjectLight,
                                                                        this.m_menuItemSeparatorShowInBrowser,
                                                                        this.m_menuItemExchangeObjectFromBrowser,
                                                                        this.m_menuItemShowObjectInDatabase,
                                                                        this.m_menuItemShowVariationsOfObject,
                                                                        this.m_menuItemShowVariations,
                                                                        this.m_menuSaveTileToDatabase,
                                                                        this.m_menuItemShowTileParquetInBrowser,
                                                                        this.m_menuItemSelectTile,
                                                                        this.m_menuItemReplaceTile,
                                                                        this.m_menuItemSelectModule,
                                                                        this.m_menuItemSelectWallboard,
                                                                        this.m_menuItemSeparatorBasket,
                                                                        this.m_menuItemAddToBasket,
                                                                        this.m_menuItemAddAllToBasket,
                                                                        this.m_menuItemAddAllTilesToBasket,
                                                                        this.m_menuItemSeparatorProperties,
                                                                        this.m_menuItemShowerDrainSystemProperties,
                                                                        this.m_menuItemTileRegionProperties,
                                                                        this.m_menuItemTexturedRegionProperties,
                                                                        this.m_menuItemProperties});
        this.m_contextMenu3dProperties.Name = "m_contextMenu3dProperties";
        this.m_contextMenu3dProperties.Popup += new System.EventHandler(this.OnViewMenuPopup);
        // 
        // m_menuItemVisualizationEffects
        // 
        this.m_menuItemVisualizationEffects.Index = 0;
        this.m_menuItemVisualizationEffects.Name = "m_menuItemVisualizationEffects";
        this.m_menuItemVisualizationEffects.Text = "Visualization Effects";
        this.m_menuItemVisualizationEffects.Click += new System.EventHandler(this.OnVisualizationEffectsClick);
        // 
        // m_menuItemSeparatorCopyPaste
        // 
        this.m_menuItemSeparatorCopyPaste.Index = 1;
        this.m_menuItemSeparatorCopyPaste.Name = "m_menuItemSeparatorCopyPaste";
        this.m_menuItemSeparatorCopyPaste.Text = "-";
        // 
        // m_menuItemCopy
        // 
        this.m_menuItemCopy.Index = 2;
        this.m_menuItemCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
        this.m_menuItemCopy.Name = "m_menuItemCopy";
        this.m_menuItemCopy.Text = "Copy";
        this.m_menuItemCopy.Click += new System.EventHandler(this.OnCopyClick);
        // 
        // m_menuItemPaste
        // 
        this.m_menuItemPaste.Index = 3;
        this.m_menuItemPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
        this.m_menuItemPaste.Name = "m_menuItemPaste";
        this.m_menuItemPaste.Text = "Paste";
        this.m_menuItemPaste.Click += new System.EventHandler(this.OnPasteClick);
        // 
        // m_menuItemDeleteRegionTiles
        // 
        this.m_menuItemDeleteRegionTiles.Index = 4;
        this.m_menuItemDeleteRegionTiles.Shortcut = System.Windows.Forms.Shortcut.Del;
        this.m_menuItemDeleteRegionTiles.Name = "m_menuItemDeleteRegionTiles";
        this.m_menuItemDeleteRegionTiles.Text = "Delete tiles from region";
        this.m_menuItemDeleteRegionTiles.Click += new System.EventHandler(this.OnDeleteRegionTilesClick);
        // 
        // m_menuItemDelete
        // 
        this.m_menuItemDelete.Index = 5;
        this.m_menuItemDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
        this.m_menuItemDelete.Name = "m_menuItemDelete";
        this.m_menuItemDelete.Text = "Delete";
        this.m_menuItemDelete.Click += new System.EventHandler(this.OnDeleteClick);
        // 
        // m_menuItemDeleteWallRegions
        // 
        this.m_menuItemDeleteWallRegions.Index = 6;
        this.m_menuItemDeleteWallRegions.Name = "m_menuItemDeleteWallRegions";
        this.m_menuItemDeleteWallRegions.Text = "Delete wall`s regions";
        this.m_menuItemDeleteWallRegions.Click += new System.EventHandler(this.OnDeleteWallRegionsClick);
        //                     
        // m_menuItemMergeRegions
        //                     
        this.m_menuItemMergeRegions.Index = 7;
        this.m_menuItemMergeRegions.Name = "m_menuItemMergeRegions";
        this.m_menuItemMergeRegions.Text = "Merge regions";
        this.m_menuItemMergeRegions.Click += new System.EventHandler(this.OnMergeRegionsClick);
        // 
        // m_separatorEditing
        // 
        this.m_separatorEditing.Index = 8;
        this.m_separatorEditing.Text = "-";
        // 
        // m_menuItemEditObject
        // 
        this.m_menuItemEditObject.Index = 9;
        this.m_menuItemEditObject.Name = "m_menuItemEditObject";
        this.m_menuItemEditObject.Text = "Edit";
        this.m_menuItemEditObject.Click += new System.EventHandler(this.OnEditObjectClick);
        // 
        // m_menuItemMirrorObject
        // 
        this.m_menuItemMirrorObject.Index = 10;
        this.m_menuItemMirrorObject.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.m_menuItemMirrorX,
                                                                        this.m_menuItemMirrorY});
        this.m_menuItemMirrorObject.Name = "m_menuItemMirrorObject";
        this.m_menuItemMirrorObject.Text = "Mirror";
        // 
        // m_menuItemMirrorX
        // 
        this.m_menuItemMirrorX.Index = 0;
        this.m_menuItemMirrorX.Name = "m_menuItemMirrorX";
        this.m_menuItemMirrorX.Text = "X";
        this.m_menuItemMirrorX.Click += new System.EventHandler(this.OnMirrorXClick);
        // 
        // m_menuItemMirrorY
        // 
        this.m_menuItemMirrorY.Index = 1;
        this.m_menuItemMirrorY.Name = "m_menuItemMirrorY";
        this.m_menuItemMirrorY.Text = "Y";
        this.m_menuItemMirrorY.Click += new System.EventHandler(this.OnMirrorYClick);
        // 
        // m_menuItemUnjoinSurfaces
        // 
        this.m_menuItemUnjoinSurfaces.Index = 11;
        this.m_menuItemUnjoinSurfaces.Name = "m_menuItemUnjoinSurfaces";
        this.m_menuItemUnjoinSurfaces.Text = "Unjoin surfaces";
        this.m_menuItemUnjoinSurfaces.Click += new System.EventHandler(this.OnUnjoinSurfacesClick);
        // 
        // m_menuItemFitToTileGrid
        // 
        this.m_menuItemFitToTileGrid.Index = 12;
        this.m_menuItemFitToTileGrid.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.m_menuItemFitToTileGridNearestSides,
                                                                        this.m_menuItemFitObjectToTileGrid,
                                                                        this.m_menuItemFitToFloorTileGrid,
                                                                        this.m_menuItemFitToWallTileGrid});
        this.m_menuItemFitToTileGrid.Name = "m_menuItemFitToTileGrid";
        this.m_menuItemFitToTileGrid.Text = "Fit to tile grid";
        // 
        // m_menuItemCreateContinuousImage
        // 
        this.m_menuItemCreateContinuousImage.Index = 13;
        this.m_menuItemCreateContinuousImage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.m_menuItemCreateContinuousImageHorizontally,
                                                                        this.m_menuItemCreateContinuousImageVertically});
        this.m_menuItemCreateContinuousImage.Name = "m_menuItemCreateContinuousImage";
        this.m_menuItemCreateContinuousImage.Text = "Create continuous image";
        // 
        // m_menuItemCreateContinuousImageHorizontally
        // 
        this.m_menuItemCreateContinuousImageHorizontally.Index = 0;
        this.m_menuItemCreateContinuousImageHorizontally.Name = "m_menuItemCreateContinuousImageHorizontally";
        this.m_menuItemCreateContinuousImageHorizontally.Text = "Horizontally";
        this.m_menuItemCreateContinuousImageHorizontally.Click += new System.EventHandler(this.CreateContinuousImageHorizontallyClick);
        // 
        // m_menuItemCreateContinuousImageVertically
        // 
        this.m_menuItemCreateContinuousImageVertically.Index = 1;
        this.m_menuItemCreateContinuousImageVertically.Name = "m_menuItemCreateContinuousImageVertically";
        this.m_menuItemCreateContinuousImageVertically.Text = "Vertically";
        this.m_menuItemCreateContinuousImageVertically.Click += new System.EventHandler(this.CreateContinuousImageVerticallyClick);
        // 
        // m_menuItemConvertRegionToTechnical
        // 
        this.m_menuItemConvertRegionToTechnical.Index = 14;
        this.m_menuItemConvertRegionToTechnical.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.m_menuItemConvertRegionToElectrical,
                                                                        this.m_menuItemConvertRegionToPlumbing});
        this.m_menuItemConvertRegionToTechnical.Name = "m_menuItemConvertRegionToTechnical";
        this.m_menuItemConvertRegionToTechnical.Text = "Convert to technical";
        // 
        // m_menuItemConvertRegionToElectrical
        // 
        this.m_menuItemConvertRegionToElectrical.Index = 0;
        this.m_menuItemConvertRegionToElectrical.Name = "m_menuItemConvertRegionToElectrical";
        this.m_menuItemConvertRegionToElectrical.Text = "Electrical";
        this.m_menuItemConvertRegionToElectrical.Click += new System.EventHandler(this.ConvertRegionToElectricalClick);
        // 
        // m_menuItemConvertRegionToPlumbing
        // 
        this.m_menuItemConvertRegionToPlumbing.Index = 1;
        this.m_menuItemConvertRegionToPlumbing.Name = "m_menuItemConvertRegionToPlumbing";
        this.m_menuItemConvertRegionToPlumbing.Text = "Plumbing";
        this.m_menuItemConvertRegionToPlumbing.Click += new System.EventHandler(this.ConvertRegionToPlumbingClick);
        // 
        // m_menuItemFitToTileGridNearestSides
        // 
        this.m_menuItemFitToTileGridNearestSides.Index = 0;
        this.m_menuItemFitToTileGridNearestSides.Name = "m_menuItemFitToTileGridNearestSides";
        this.m_menuItemFitToTileGridNearestSides.Text = "Nearest joints";
        this.m_menuItemFitToTileGridNearestSides.Click += new System.EventHandler(this.FitNearestJointsClick);
        // 
        // m_menuItemFitObjectToTileGrid
        // 
        this.m_menuItemFitObjectToTileGrid.Index = 1;
        this.m_menuItemFitObjectToTileGrid.Name = "m_menuItemFitObjectToTileGrid";
        this.m_menuItemFitObjectToTileGrid.Text = "All joints";
        this.m_menuItemFitObjectToTileGrid.Click += new System.EventHandler(this.FitAllJointsClick);
        // 
        // m_menuItemFitToFloorTileGrid
        // 
        this.m_menuItemFitToFloorTileGrid.Index = 2;
        this.m_menuItemFitToFloorTileGrid.Name = "m_menuItemFitToFloorTileGrid";
        this.m_menuItemFitToFloorTileGrid.Text = "On floor";
        this.m_menuItemFitToFloorTileGrid.Click += new System.EventHandler(this.FitOnFloorClick);
        // 
        // m_menuItemFitToWallTileGrid
        // 
        this.m_menuItemFitToWallTileGrid.Index = 3;
        this.m_menuItemFitToWallTileGrid.Name = "m_menuItemFitToWallTileGrid";
        this.m_menuItemFitToWallTileGrid.Text = "On wall";
        this.m_menuItemFitToWallTileGrid.Click += new System.EventHandler(this.FitOnWallClick);
        // 
        // m_separatorRegionFrontBack
        // 
        this.m_separatorRegionFrontBack.Index = 15;
        this.m_separatorRegionFrontBack.Name = "m_separatorRegionFrontBack";
        this.m_separatorRegionFrontBack.Text = "-";
        // 
        // m_menuItemBringRegionToFront
        // 
        this.m_menuItemBringRegionToFront.Index = 16;
        this.m_menuItemBringRegionToFront.Name = "m_menuItemBringRegionToFront";
        this.m_menuItemBringRegionToFront.Text = "Bring to front";
        this.m_menuItemBringRegionToFront.Click += new System.EventHandler(this.OnBringRegionToFrontClick);
        // 
        // m_menuItemSendRegionToBack
        // 
        this.m_menuItemSendRegionToBack.Index = 17;
        this.m_menuItemSendRegionToBack.Name = "m_menuItemSendRegionToBack";
        this.m_menuItemSendRegionToBack.Text = "Send to back";
        this.m_menuItemSendRegionToBack.Click += new System.EventHandler(this.OnSendRegionToBackClick);
        // 
        // m_menuItemSeparatorOnOff
        // 
        this.m_menuItemSeparatorOnOff.Index = 18;
        this.m_menuItemSeparatorOnOff.Name = "m_menuItemSeparatorOnOff";
        this.m_menuItemSeparatorOnOff.Text = "-";
        // 
        // m_menuItemOnOffLight
        // 
        this.m_menuItemOnOffLight.Index = 19;
        this.m_menuItemOnOffLight.Name = "m_menuItemOnOffLight";
        this.m_menuItemOnOffLight.Text = "On/Off";
        this.m_menuItemOnOffLight.Click += new System.EventHandler(this.OnLightOnOffClick);
        // 
        // m_menuItemLightDropShadow
        // 
        this.m_menuItemLightDropShadow.Index = 20;
        this.m_menuItemLightDropShadow.Name = "m_menuItemLightDropShadow";
        this.m_menuItemLightDropShadow.Text = "Drop shadow";
        this.m_menuItemLightDropShadow.Click += new System.EventHandler(this.OnLightDropShadowClick);
        // 
        // m_menuItemSeparatorGroup
        // 
        this.m_menuItemSeparatorGroup.Index = 21;
        this.m_menuItemSeparatorGroup.Name = "m_menuItemSeparatorGroup";
        this.m_menuItemSeparatorGroup.Text = "-";
        // 
        // m_menuItemGrouping
        // 
        this.m_menuItemGrouping.Index = 22;
        this.m_menuItemGrouping.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.m_menuItemGroup,
                                                                        this.m_menuItemUngroup});
        this.m_menuItemGrouping.Name = "m_menuItemGrouping";
        this.m_menuItemGrouping.Text = "Grouping";
        // 
        // m_menuItemGroup
        // 
        this.m_menuItemGroup.Index = 0;
        this.m_menuItemGroup.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
        this.m_menuItemGroup.Name = "m_menuItemGroup";
        this.m_menuItemGroup.Text = "Group";
        this.m_menuItemGroup.Click += new System.EventHandler(this.OnGroupClick);
        // 
        // m_menuItemUngroup
        // 
        this.m_menuItemUngroup.Index = 1;
        this.m_menuItemUngroup.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
        this.m_menuItemUngroup.Name = "m_menuItemUngroup";
        this.m_menuItemUngroup.Text = "Ungroup";
        this.m_menuItemUngroup.Click += new System.EventHandler(this.OnUngroupClick);
        // 
        // m_menuItemSaveToLibrary
        // 
        this.m_menuItemSaveToLibrary.Index = 23;
        this.m_menuItemSaveToLibrary.Name = "m_menuItemSaveToLibrary";
        this.m_menuItemSaveToLibrary.Text = "Save to library";
        this.m_menuItemSaveToLibrary.Click += new System.EventHandler(this.OnSaveToLibraryClick);
        // 
        // m_menuItemSaveToDB
        // 
        this.m_menuItemSaveToDB.Index = 24;
        this.m_menuItemSaveToDB.Name = "m_menuItemSaveToDB";
        this.m_menuItemSaveToDB.Text = "Save to custom database";
        // 
        // m_menuItemDivideIntoParts
        // 
        this.m_menuItemDivideIntoParts.Index = 25;
        this.m_menuItemDivideIntoParts.Name = "m_menuItemDivideIntoParts";
        this.m_menuItemDivideIntoParts.Text = "Divide into parts";
        this.m_menuItemDivideIntoParts.Click += new System.EventHandler(this.OnDivideIntoPartsClick);
        // 
        // m_menuItemReleaseWater
        // 
        this.m_menuItemReleaseWater.Index = 26;
        this.m_menuItemReleaseWater.Name = "m_menuItemReleaseWater";
        this.m_menuItemReleaseWater.Text = "Release water";
        this.m_menuItemReleaseWater.Click += new System.EventHandler(this.OnReleaseWaterClick);
        // 
        // m_menuItemConvertIntoMural
        // 
        this.m_menuItemConvertIntoMural.Index = 27;
        this.m_menuItemConvertIntoMural.Name = "m_menuItemConvertIntoMural";
        this.m_menuItemConvertIntoMural.Text = "Convert into mural";
        this.m_menuItemConvertIntoMural.Click += new System.EventHandler(this.OnConvertIntoMuralClick);
        // 
        // m_menuItemCreateLightInsideAperture
        // 
        this.m_menuItemCreateLightInsideAperture.Index = 28;
        this.m_menuItemCreateLightInsideAperture.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.m_menuItemCreateFocusLightInsideAperture,
                                                                        this.m_menuItemCreateLedBackLightInsideAperture,
                                                                        this.m_menuItemCreateLedCenterLightInsideAperture,
                                                                        this.m_menuItemCreateLedFrontLightInsideAperture});
        this.m_menuItemCreateLightInsideAperture.Name = "m_menuItemCreateLightInsideAperture";
        this.m_menuItemCreateLightInsideAperture.Text = "Create light inside the niche/hole";
        // 
        // m_menuItemCreateFocusLightInsideAperture
        // 
        this.m_menuItemCreateFocusLightInsideAperture.Index = 0;
        this.m_menuItemCreateFocusLightInsideAperture.Name = "m_menuItemCreateFocusLightInsideAperture";
        this.m_menuItemCreateFocusLightInsideAperture.Text = "Focus light";
        this.m_menuItemCreateFocusLightInsideAperture.Click += new System.EventHandler(this.OnFocusLightClick);
        // 
        // m_menuItemCreateLedBackLightInsideAperture
        // 
        this.m_menuItemCreateLedBackLightInsideAperture.Index = 1;
        this.m_menuItemCreateLedBackLightInsideAperture.Name = "m_menuItemCreateLedBackLightInsideAperture";
        this.m_menuItemCreateLedBackLightInsideAperture.Text = "LED back";
        this.m_menuItemCreateLedBackLightInsideAperture.Click += new System.EventHandler(this.OnLedBackLightClick);
        // 
        // m_menuItemCreateLedCenterLightInsideAperture
        // 
        this.m_menuItemCreateLedCenterLightInsideAperture.Index = 2;
        this.m_menuItemCreateLedCenterLightInsideAperture.Name = "m_menuItemCreateLedCenterLightInsideAperture";
        this.m_menuItemCreateLedCenterLightInsideAperture.Text = "LED center";
        this.m_menuItemCreateLedCenterLightInsideAperture.Click += new System.EventHandler(this.OnLedCenterLightClick);
        // 
        // m_menuItemCreateLedFrontLightInsideAperture
        // 
        this.m_menuItemCreateLedFrontLightInsideAperture.Index = 3;
        this.m_menuItemCreateLedFrontLightInsideAperture.Name = "m_menuItemCreateLedFrontLightInsideAperture";
        this.m_menuItemCreateLedFrontLightInsideAperture.Text = "LED front";
        this.m_menuItemCreateLedFrontLightInsideAperture.Click += new System.EventHandler(this.OnLedFrontLightClick);
        // 
        // m_menuItemSeparatorViewpoints
        // 
        this.m_menuItemSeparatorViewpoints.Index = 29;
        this.m_menuItemSeparatorViewpoints.Name = "m_menuItemSeparatorViewpoints";
        this.m_menuItemSeparatorViewpoints.Text = "-";
        // 
        // m_menuItemTopViewpoint
        // 
        this.m_menuItemTopViewpoint.Index = 30;
        this.m_menuItemTopViewpoint.Name = "m_menuItemTopViewpoint";
        this.m_menuItemTopViewpoint.Text = "Top";
        this.m_menuItemTopViewpoint.Click += new System.EventHandler(this.OnStandardViewpointClick);
        // 
        // m_menuItemCenterViewpoint
        // 
        this.m_menuItemCenterViewpoint.Index = 31;
        this.m_menuItemCenterViewpoint.Name = "m_menuItemCenterViewpoint";
        this.m_menuItemCenterViewpoint.Text = "Center";
        this.m_menuItemCenterViewpoint.Click += new System.EventHandler(this.OnStandardViewpointClick);
        // 
        // m_menuItemLeftViewpoint
        // 
        this.m_menuItemLeftViewpoint.Index = 32;
        this.m_menuItemLeftViewpoint.Name = "m_menuItemLeftViewpoint";
        this.m_menuItemLeftViewpoint.Text = "Left";
        this.m_menuItemLeftViewpoint.Click += new System.EventHandler(this.OnStandardViewpointClick);
        // 
        // m_menuItemRightViewpoint
        // 
        this.m_menuItemRightViewpoint.Index = 33;
        this.m_menuItemRightViewpoint.Name = "m_menuItemRightViewpoint";
        this.m_menuItemRightViewpoint.Text = "Right";
        this.m_menuItemRightViewpoint.Click += new System.EventHandler(this.OnStandardViewpointClick);
        // 
        // m_menuItemBackViewpoint
        // 
        this.m_menuItemBackViewpoint.Index = 34;
        this.m_menuItemBackViewpoint.Name = "m_menuItemBackViewpoint";
        this.m_menuItemBackViewpoint.Text = "Back";
        this.m_menuItemBackViewpoint.Click += new System.EventHandler(this.OnStandardViewpointClick);
        // 
        // m_menuItemFrontViewpoint
        // 
        this.m_menuItemFrontViewpoint.Index = 35;
        this.m_menuItemFrontViewpoint.Name = "m_menuItemFrontViewpoint";
        this.m_menuItemFrontViewpoint.Text = "Front";
        this.m_menuItemFrontViewpoint.Click += new System.EventHandler(this.OnStandardViewpointClick);
        // 
        // m_menuItemSideViewWashbasinViewpoint
        // 
        this.m_menuItemSideViewWashbasinViewpoint.Index = 36;
        this.m_menuItemSideViewWashbasinViewpoint.Name = "m_menuItemSideViewWashbasinViewpoint";
        this.m_menuItemSideViewWashbasinViewpoint.Text = "View washbasin";
        this.m_menuItemSideViewWashbasinViewpoint.Click += new System.EventHandler(this.OnStandardViewpointClick);
        // 
        // m_menuItemSideViewBathViewpoint
        // 
        this.m_menuItemSideViewBathViewpoint.Index = 37;
        this.m_menuItemSideViewBathViewpoint.Name = "m_menuItemSideViewBathViewpoint";
        this.m_menuItemSideViewBathViewpoint.Text = "View bath";
        this.m_menuItemSideViewBathViewpoint.Click += new System.EventHandler(this.OnStandardViewpointClick);
        // 
        // m_menuItemSideViewShowerViewpoint
        // 
        this.m_menuItemSideViewShowerViewpoint.Index = 38;
        this.m_menuItemSideViewShowerViewpoint.Name = "m_menuItemSideViewShowerViewpoint";
        this.m_menuItemSideViewShowerViewpoint.Text = "View shower";
        this.m_menuItemSideViewShowerViewpoint.Click += new System.EventHandler(this.OnStandardViewpointClick);
        // 
        // m_menuItemSideViewToiletViewpoint
        // 
        this.m_menuItemSideViewToiletViewpoint.Index = 39;
        this.m_menuItemSideViewToiletViewpoint.Name = "m_menuItemSideViewToiletViewpoint";
        this.m_menuItemSideViewToiletViewpoint.Text = "View wc";
        this.m_menuItemSideViewToiletViewpoint.Click += new System.EventHandler(this.OnStandardViewpointClick);
        // 
        // m_menuItemSideViewBidetViewpoint
        // 
        this.m_menuItemSideViewBidetViewpoint.Index = 40;
        this.m_menuItemSideViewBidetViewpoint.Name = "m_menuItemSideViewBidetViewpoint";
        this.m_menuItemSideViewBidetViewpoint.Text = "View bidet";
        this.m_menuItemSideViewBidetViewpoint.Click += new System.EventHandler(this.OnStandardViewpointClick);
        // 
        // m_menuItemOtherViewpoints
        // 
        this.m_menuItemOtherViewpoints.Index = 41;
        this.m_menuItemOtherViewpoints.Name = "m_menuItemOtherViewpoints";
        this.m_menuItemOtherViewpoints.Text = "Other";
        // 
        // m_menuItemSeparator3DSettings
        // 
        this.m_menuItemSeparator3DSettings.Index = 42;
        this.m_menuItemSeparator3DSettings.Name = "m_menuItemSeparator3DSettings";
        this.m_menuItemSeparator3DSettings.Text = "-";
        // 
        // m_menuItem3DSettings
        // 
        this.m_menuItem3DSettings.Index = 43;
        this.m_menuItem3DSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.m_menuItemReflection,
                                                                        this.m_menuItemShadows,
                                                                        this.m_menuItemGI,
                                                                        this.m_menuItem3DSettingsSeparator1,
                                                                        this.m_menuItem3DTiles,
                                                                        this.m_menuItemBumpedBorders,
                                                                        this.m_menuItem3DSettingsSeparator2,
                                                                        this.m_menuItemHighlightSelection});
        this.m_menuItem3DSettings.Name = "m_menuItem3DSettings";
        this.m_menuItem3DSettings.Text = "3D Settings";
        // 
        // m_menuItemReflection
        // 
        this.m_menuItemReflection.Index = 0;
        this.m_menuItemReflection.Name = "m_menuItemReflection";
        this.m_menuItemReflection.Text = "Reflection";
        this.m_menuItemReflection.Click += new System.EventHandler(this.OnReflectionClick);
        // 
        // m_menuItemShadows
        // 
        this.m_menuItemShadows.Index = 1;
        this.m_menuItemShadows.Name = "m_menuItemShadows";
        this.m_menuItemShadows.Text = "Shadows";
        this.m_menuItemShadows.Click += new System.EventHandler(this.OnShadowsClick);
        // 
        // m_menuItemGI
        // 
        this.m_menuItemGI.Index = 2;
        this.m_menuItemGI.Name = "m_menuItemGI";
        this.m_menuItemGI.Text = "Global illumination";
        this.m_menuItemGI.Click += new System.EventHandler(this.OnGlobalIlluminationClick);
        // 
        // m_menuItem3DSettingsSeparator1
        // 
        this.m_menuItem3DSettingsSeparator1.Index = 3;
        this.m_menuItem3DSettingsSeparator1.Name = "m_menuItem3DSettingsSeparator1";
        this.m_menuItem3DSettingsSeparator1.Text = "-";
        // 
        // m_menuItem3DTiles
        // 
        this.m_menuItem3DTiles.Index = 4;
        this.m_menuItem3DTiles.Name = "m_menuItem3DTiles";
        this.m_menuItem3DTiles.Text = "3D Tiles";
        this.m_menuItem3DTiles.Click += new System.EventHandler(this.Toggle3DTiles);
        // 
        // m_menuItemBumpedBorders
        // 
        this.m_menuItemBumpedBorders.Index = 5;
        this.m_menuItemBumpedBorders.Name = "m_menuItemBumpedBorders";
        this.m_menuItemBumpedBorders.Text = "3D Borders";
        this.m_menuItemBumpedBorders.Click += new System.EventHandler(this.ToggleBumpedBorders);
        // 
        // m_menuItem3DSettingsSeparator2
        // 
        this.m_menuItem3DSettingsSeparator2.Index = 6;
        this.m_menuItem3DSettingsSeparator2.Name = "m_menuItem3DSettingsSeparator2";
        this.m_menuItem3DSettingsSeparator2.Text = "-";
        // 
        // m_menuItemHighlightSelection
        // 
        this.m_menuItemHighlightSelection.Index = 7;
        this.m_menuItemHighlightSelection.Name = "m_menuItemHighlightSelection";
        this.m_menuItemHighlightSelection.Text = "Highlight Selection";
        this.m_menuItemHighlightSelection.Click += new System.EventHandler(this.ToggleHighlightSelection);
        // 
        // m_menuItemIsCurtainsEnabled
        // 
        this.m_menuItemIsCurtainsEnabled.Index = 44;
        this.m_menuItemIsCurtainsEnabled.Name = "m_menuItemIsCurtainsEnabled";
        this.m_menuItemIsCurtainsEnabled.Text = "Enable Curtains";
        this.m_menuItemIsCurtainsEnabled.Click += new System.EventHandler(this.OnCurtainsClick);
        // 
        // m_menuItemFullScreen
        // 
        this.m_menuItemFullScreen.Index = 45;
        this.m_menuItemFullScreen.Shortcut = System.Windows.Forms.Shortcut.F11;
        this.m_menuItemFullScreen.Name = "m_menuItemFullScreen";
        this.m_menuItemFullScreen.Text = "Full Screen";
        this.m_menuItemFullScreen.Click += new System.EventHandler(this.OnFullScreenClick);
        // 
        // m_menuItemSeparatorHideObject
        // 
        this.m_menuItemSeparatorHideObject.Index = 46;
        this.m_menuItemSeparatorHideObject.Name = "m_menuItemSeparatorHideObject";
        this.m_menuItemSeparatorHideObject.Text = "-";
        // 
        // m_menuItemShowIn2D
        // 
        this.m_menuItemShowIn2D.Index = 47;
        this.m_menuItemShowIn2D.Name = "m_menuItemShowIn2D";
        this.m_menuItemShowIn2D.Text = "Show in 2D";
        this.m_menuItemShowIn2D.Click += new System.EventHandler(this.OnShowIn2DClick);
        // 
        // m_menuItemChangeOverlapType
        // 
        this.m_menuItemChangeOverlapType.Index = 48;
        this.m_menuItemChangeOverlapType.Name = "m_menuItemChangeOverlapType";
        this.m_menuItemChangeOverlapType.Text = "Change overlap type";
        this.m_menuItemChangeOverlapType.Click += new System.EventHandler(this.OnEdgeOverlapClick);
        // 
        // m_menuItemFlyAroundRoom
        // 
        this.m_menuItemFlyAroundRoom.Index = 49;
        this.m_menuItemFlyAroundRoom.Name = "m_menuItemFlyAroundRoom";
        this.m_menuItemFlyAroundRoom.Text = "Fly around the room";
        this.m_menuItemFlyAroundRoom.Click += new System.EventHandler(this.OnFlyAroundRoomClick);
        // 
        // m_menuItemAnimate
        // 
        this.m_menuItemAnimate.Index = 50;
        this.m_menuItemAnimate.Name = "m_menuItemAnimate";
        this.m_menuItemAnimate.Text = "Animate";
        this.m_menuItemAnimate.Click += new System.EventHandler(this.OnAnimateClick);
        // 
        // m_menuItemAnimateOpenCloseAllObjects
        // 
        this.m_menuItemAnimateOpenCloseAllObjects.Index = 51;
        this.m_menuItemAnimateOpenCloseAllObjects.Name = "m_menuItemAnimateOpenCloseAllObjects";
        this.m_menuItemAnimateOpenCloseAllObjects.Text = "Animate Open\\Close objects";
        this.m_menuItemAnimateOpenCloseAllObjects.Click += new System.EventHandler(this.OnAnimateAllObjectsClick);
        // 
        // m_menuItemHideObject
        // 
        this.m_menuItemHideObject.Index = 52;
        this.m_menuItemHideObject.Name = "m_menuItemHideObject";
        this.m_menuItemHideObject.Text = "Hide object";
        this.m_menuItemHideObject.Click += new System.EventHandler(this.OnShowElementClick);
        // 
        // m_menuItemShowHiddenObjectsList
        // 
        this.m_menuItemShowHiddenObjectsList.Index = 53;
        this.m_menuItemShowHiddenObjectsList.Name = "m_menuItemShowHiddenObjectsList";
        this.m_menuItemShowHiddenObjectsList.Text = "Show hidden object";
        // 
        // m_menuItemShowHiddenObjects
        // 
        this.m_menuItemShowHiddenObjects.Index = 54;
        this.m_menuItemShowHiddenObjects.Name = "m_menuItemShowHiddenObjects";
        this.m_menuItemShowHiddenObjects.Text = "Show all hidden objects";
        this.m_menuItemShowHiddenObjects.Click += new System.EventHandler(this.OnShowAllHiddenClick);
        // 
        // m_menuItemDisableAutohideObject
        // 
        this.m_menuItemDisableAutohideObject.Index = 55;
        this.m_menuItemDisableAutohideObject.Name = "m_menuItemDisableAutohideObject";
        this.m_menuItemDisableAutohideObject.Text = "Disable auto-hide object";
        this.m_menuItemDisableAutohideObject.Click += new System.EventHandler(this.OnAutohideToggleClick);
        // 
        // m_menuItemSwitchOffObjectLight
        // 
        this.m_menuItemSwitchOffObjectLight.Index = 56;
        this.m_menuItemSwitchOffObjectLight.Name = "m_menuItemSwitchOffObjectLight";
        this.m_menuItemSwitchOffObjectLight.Text = "Switch off Light";
        this.m_menuItemSwitchOffObjectLight.Click += new System.EventHandler(this.OnObjectLightClick);
        // 
        // m_menuItemSwitchOnObjectLight
        // 
        this.m_menuItemSwitchOnObjectLight.Index = 57;
        this.m_menuItemSwitchOnObjectLight.Name = "m_menuItemSwitchOnObjectLight";
        this.m_menuItemSwitchOnObjectLight.Text = "Switch on Light";
        this.m_menuItemSwitchOnObjectLight.Click += new System.EventHandler(this.OnObjectLightClick);
        // 
        // m_menuItemSeparatorShowInBrowser
        // 
        this.m_menuItemSeparatorShowInBrowser.Index = 58;
        this.m_menuItemSeparatorShowInBrowser.Name = "m_menuItemSeparatorShowInBrowser";
        this.m_menuItemSeparatorShowInBrowser.Text = "-";
        // 
        // m_menuItemExchangeObjectFromBrowser
        // 
        this.m_menuItemExchangeObjectFromBrowser.Index = 59;
        this.m_menuItemExchangeObjectFromBrowser.Name = "m_menuItemExchangeObjectFromBrowser";
        this.m_menuItemExchangeObjectFromBrowser.Text = "Exchange object with object from browser ";
        this.m_menuItemExchangeObjectFromBrowser.Click += new System.EventHandler(this.OnExchangeObjectClick);
        // 
        // m_menuItemShowObjectInDatabase
        // 
        this.m_menuItemShowObjectInDatabase.Index = 60;
        this.m_menuItemShowObjectInDatabase.Name = "m_menuItemShowObjectInDatabase";
        this.m_menuItemShowObjectInDatabase.Text = "Show object in Browser";
        this.m_menuItemShowObjectInDatabase.Visible = false;
        this.m_menuItemShowObjectInDatabase.Click += new System.EventHandler(this.OnShowObjectInBrowserClick);
        // 
        // m_menuItemShowVariationsOfObject
        // 
        this.m_menuItemShowVariationsOfObject.Index = 61;
        this.m_menuItemShowVariationsOfObject.Name = "m_menuItemShowVariationsOfObject";
        this.m_menuItemShowVariationsOfObject.Text = "Show variations of object";
        this.m_menuItemShowVariationsOfObject.Visible = false;
        this.m_menuItemShowVariationsOfObject.Click += new System.EventHandler(this.OnShowObjectVariationsClick);
        // 
        // m_menuItemShowVariations
        // 
        this.m_menuItemShowVariations.Index = 62;
        this.m_menuItemShowVariations.Name = "m_menuItemShowVariations";
        this.m_menuItemShowVariations.Text = "Show material variations";
        this.m_menuItemShowVariations.Click += new System.EventHandler(this.OnShowMaterialVariationsClick);
        // 
        // m_menuSaveTileToDatabase
        // 
        this.m_menuSaveTileToDatabase.Index = 63;
        this.m_menuSaveTileToDatabase.Name = "m_menuSaveTileToDatabase";
        this.m_menuSaveTileToDatabase.Text = "Save to database";
        this.m_menuSaveTileToDatabase.Click += new System.EventHandler(this.OnSaveTileToDatabaseClick);
        // 
        // m_menuItemShowTileParquetInBrowser
        // 
        this.m_menuItemShowTileParquetInBrowser.Index = 64;
        this.m_menuItemShowTileParquetInBrowser.Name = "m_menuItemShowTileParquetInBrowser";
        this.m_menuItemShowTileParquetInBrowser.Text = "Show tile in Browser";
        this.m_menuItemShowTileParquetInBrowser.Click += new System.EventHandler(this.OnShowTileInBrowserClick);
        // 
        // m_menuItemSelectTile
        // 
        this.m_menuItemSelectTile.Index = 65;
        this.m_menuItemSelectTile.Name = "m_menuItemSelectTile";
        this.m_menuItemSelectTile.Text = "Select tile";
        this.m_menuItemSelectTile.Click += new System.EventHandler(this.OnSelectTileClick);
        // 
        // m_menuItemReplaceTile
        // 
        this.m_menuItemReplaceTile.Index = 66;
        this.m_menuItemReplaceTile.Name = "m_menuItemReplaceTile";
        this.m_menuItemReplaceTile.Text = "Replace tile";
        this.m_menuItemReplaceTile.Click += new System.EventHandler(this.OnReplaceTileClick);
        // 
        // m_menuItemSelectModule
        // 
        this.m_menuItemSelectModule.Index = 67;
        this.m_menuItemSelectModule.Name = "m_menuItemSelectModule";
        this.m_menuItemSelectModule.Text = "Select module";
        this.m_menuItemSelectModule.Click += new System.EventHandler(this.OnSelectModuleClick);
        // 
        // m_menuItemSelectWallboard
        // 
        this.m_menuItemSelectWallboard.Index = 68;
        this.m_menuItemSelectWallboard.Name = "m_menuItemSelectWallboard";
        this.m_menuItemSelectWallboard.Text = "Select Wall Board";
        this.m_menuItemSelectWallboard.Click += new System.EventHandler(this.OnSelectWallboardClick);
        // 
        // m_menuItemSeparatorBasket
        // 
        this.m_menuItemSeparatorBasket.Index = 69;
        this.m_menuItemSeparatorBasket.Name = "m_menuItemSeparatorBasket";
        this.m_menuItemSeparatorBasket.Text = "-";
        // 
        // m_menuItemAddToBasket
        // 
        this.m_menuItemAddToBasket.Index = 70;
        this.m_menuItemAddToBasket.Name = "m_menuItemAddToBasket";
        this.m_menuItemAddToBasket.Text = "Add to Basket";
        // 
        // m_menuItemAddAllToBasket
        // 
        this.m_menuItemAddAllToBasket.Index = 71;
        this.m_menuItemAddAllToBasket.Name = "m_menuItemAddAllToBasket";
        this.m_menuItemAddAllToBasket.Text = "Add All Objects to Basket";
        // 
        // m_menuItemAddAllTilesToBasket
        // 
        this.m_menuItemAddAllTilesToBasket.Index = 72;
        this.m_menuItemAddAllTilesToBasket.Name = "m_menuItemAddAllTilesToBasket";
        this.m_menuItemAddAllTilesToBasket.Text = "Add All Tiles to Basket";
        // 
        // m_menuItemSeparatorProperties
        // 
        this.m_menuItemSeparatorProperties.Index = 73;
        this.m_menuItemSeparatorProperties.Name = "m_menuItemSeparatorProperties";
        this.m_menuItemSeparatorProperties.Text = "-";
        // 
        // m_menuItemShowerDrainSystemProperties
        // 
        this.m_menuItemShowerDrainSystemProperties.Index = 74;
        this.m_menuItemShowerDrainSystemProperties.Name = "m_menuItemShowerDrainSystemProperties";
        this.m_menuItemShowerDrainSystemProperties.Text = "Shower drain system properties";
        this.m_menuItemShowerDrainSystemProperties.Click += new System.EventHandler(this.ShowerDrainPropertiesClick);
        // 
        // m_menuItemTileRegionProperties
        // 
        this.m_menuItemTileRegionProperties.Index = 75;
        this.m_menuItemTileRegionProperties.Name = "m_menuItemTileRegionProperties";
        this.m_menuItemTileRegionProperties.Text = "Tile region properties";
        this.m_menuItemTileRegionProperties.Click += new System.EventHandler(this.OnTileRegionPropertiesClick);
        // 
        // m_menuItemTexturedRegionProperties
        // 
        this.m_menuItemTexturedRegionProperties.Index = 76;
        this.m_menuItemTexturedRegionProperties.Name = "m_menuItemTexturedRegionProperties";
        this.m_menuItemTexturedRegionProperties.Text = "Show textured region\'s properties";
        this.m_menuItemTexturedRegionProperties.Click += new System.EventHandler(this.OnTexturedRegionPropertiesClick);
        // 
        // m_menuItemProperties
        // 
        this.m_menuItemProperties.Enabled = false;
        this.m_menuItemProperties.Index = 77;
        this.m_menuItemProperties.Name = "m_menuItemProperties";
        this.m_menuItemProperties.Text = "Properties";
        this.m_menuItemProperties.Click += new System.EventHandler(this.OnPropertiesClick);

        // 
        // View3D
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Margin = new System.Windows.Forms.Padding(6);
        this.Name = "View3D";
        this.Size = new System.Drawing.Size(2044, 1769);
        this.BackColorChanged += new System.EventHandler(this.PickableView_BackColorChanged);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PickableView_MouseDown);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PickableView_MouseMove);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PickableView_MouseUp);
        this.ResumeLayout(false);
    }

    #endregion

    #region Nested classes

    public sealed partial class HitTester
    {
        public HitTester(PickableView view)
        {
            parentView = view;
        }

        public static System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement> RoomElements = null;
        public static event ChildrenHandler WallChangeVisibility;

        private readonly PickableView parentView;
        private bool wallVisibilityFlag;
    }

    #endregion

    private void CreateContinuousImageHorizontallyClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Regions.TileRegion region = currentPick?.PickObject as Priteza.Datamodel.Regions.TileRegion;

        if (region?.TiledRegion != null)
        {
            ((EditCommands.IClickCommand)new EditCommands.TiledRegionHorizontalHandler(region?.TiledRegion)).Execute(this, System.EventArgs.Empty);
        }
    }
    private void CreateContinuousImageVerticallyClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Regions.TileRegion region = currentPick?.PickObject as Priteza.Datamodel.Regions.TileRegion;

        if (region?.TiledRegion != null)
        {
            ((EditCommands.IClickCommand)new EditCommands.TiledRegionFlagRule(region?.TiledRegion)).Execute(this, System.EventArgs.Empty);
        }
    }
    private void ConvertRegionToPlumbingClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Regions.VisibleRegion region = SceneLookup.GetRegionOf(currentPick?.PickObject) as Priteza.Datamodel.Regions.VisibleRegion;

        if (region == null)
        {
            return;
        }

        EditCommands.TechnicalRegionMaker.MakeTechnical(region, Priteza.Datamodel.Regions.TechnicalRegionTypes.Plumbing);
    }
    private void ConvertRegionToElectricalClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Regions.VisibleRegion region = SceneLookup.GetRegionOf(currentPick?.PickObject) as Priteza.Datamodel.Regions.VisibleRegion;

        if (region == null)
        {
            return;
        }

        EditCommands.TechnicalRegionMaker.MakeTechnical(region, Priteza.Datamodel.Regions.TechnicalRegionTypes.Electrical);
    }
    private void FitNearestJointsClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Architect.Construction construction = (currentPick?.PickObject as Priteza.Datamodel.Regions.Region)?.Surface?.Construction;
        Priteza.Datamodel.Architect.ConstructionFace face = (currentPick?.PickObject as Priteza.Datamodel.Regions.Region)?.Surface?.Face;
        if (construction == null)
        {
            construction = (currentPick?.PickObject as Priteza.Datamodel.Regions.TileRegion)?.Surface?.Construction;
            face = (currentPick?.PickObject as Priteza.Datamodel.Regions.TileRegion)?.Surface?.Face;
        }

        if (construction == null)
        {
            return;
        }

        if (construction is Priteza.Datamodel.Architect.Apertures.HalfAperture)
        {
            ((EditCommands.IClickCommand)new EditCommands.HalfApertureNearestJointsHandler((Priteza.Datamodel.Architect.Apertures.HalfAperture)construction)).Execute(this, System.EventArgs.Empty);
            return;
        }

        if (construction is Priteza.Datamodel.Architect.Murals.Mural)
        {
            new EditCommands.MuralFaceFitCommand(face).Invoke(true);
            return;
        }
    }
    private void FitAllJointsClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Architect.Construction construction = (currentPick?.PickObject as Priteza.Datamodel.Regions.Region)?.Surface?.Construction;
        if (construction == null)
        {
            construction = (currentPick?.PickObject as Priteza.Datamodel.Regions.TileRegion)?.Surface?.Construction;
        }

        if (construction == null)
        {
            return;
        }

        if (construction is Priteza.Datamodel.Architect.Apertures.HalfAperture)
        {
            ((EditCommands.IClickCommand)new EditCommands.HalfApertureAllJointsHandler((Priteza.Datamodel.Architect.Apertures.HalfAperture)construction)).Execute(this, System.EventArgs.Empty);
            return;
        }
    }
    private void FitOnFloorClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Architect.Murals.StandardMural mural = getSelectedMural() as Priteza.Datamodel.Architect.Murals.StandardMural;

        if (mural == null)
        {
            return;
        }

        new EditCommands.MuralFloorFitCommand(mural).Invoke(true);
    }
    private void FitOnWallClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Architect.Murals.StandardMural mural = getSelectedMural() as Priteza.Datamodel.Architect.Murals.StandardMural;

        if (mural == null)
        {
            return;
        }

        new EditCommands.MuralWallFitCommand(mural).Invoke(true);
    }
    private void ShowerDrainPropertiesClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Architect.RoomElement element = getSelectedMural();
        if (element == null)
        {
            element = getSelectedElement();
        }

        if (element?.Group == null)
        {
            return;
        }

        Priteza.Datamodel.Architect.GroupObjects.ShowerDrainGroup drainGroup = element.Group as Priteza.Datamodel.Architect.GroupObjects.ShowerDrainGroup;

        if (drainGroup == null)
        {
            return;
        }

        EditCommands.ShowerDrainHelper.EditProperties(drainGroup);
    }
}
