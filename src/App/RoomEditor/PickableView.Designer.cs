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
        this.os = new Priteza.Framework.UI.AdvancedMenuItem();
        this.w = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemCopy = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemPaste = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pj = new Priteza.Framework.UI.AdvancedMenuItem();
        this.W = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pm = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pn = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oq = new Priteza.Framework.UI.AdvancedMenuItem();
        this.op = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pe = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pg = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ph = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pf = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemFitToTileGrid = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qf = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qg = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qh = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qi = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_separatorRegionFrontBack = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemBringRegionToFront = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSendRegionToBack = new Priteza.Framework.UI.AdvancedMenuItem();
        this.X = new Priteza.Framework.UI.AdvancedMenuItem();
        this.x = new Priteza.Framework.UI.AdvancedMenuItem();
        this.y = new Priteza.Framework.UI.AdvancedMenuItem();
        this.p = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pc = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemGroup = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemUngroup = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSaveToLibrary = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSaveToDB = new Priteza.Framework.UI.AdvancedMenuItem();
        this.P = new Priteza.Framework.UI.AdvancedMenuItem();
        this.q = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pr = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pu = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pv = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pw = new Priteza.Framework.UI.AdvancedMenuItem();
        this.px = new Priteza.Framework.UI.AdvancedMenuItem();
        this.py = new Priteza.Framework.UI.AdvancedMenuItem();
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
        this.ot = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oc = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ny = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ow = new Priteza.Framework.UI.AdvancedMenuItem();
        this.I = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pt = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ou = new Priteza.Framework.UI.AdvancedMenuItem();
        this.nz = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oa = new Priteza.Framework.UI.AdvancedMenuItem();
        this.H = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oe = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ox = new Priteza.Framework.UI.AdvancedMenuItem();
        this.i = new Priteza.Framework.UI.AdvancedMenuItem();
        this.od = new Priteza.Framework.UI.AdvancedMenuItem();
        this.Y = new Priteza.Framework.UI.AdvancedMenuItem();
        this.Z = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemFlyAroundRoom = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemAnimate = new Priteza.Framework.UI.AdvancedMenuItem();
        this.og = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oh = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ok = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oj = new Priteza.Framework.UI.AdvancedMenuItem();
        this.r = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSwitchOnObjectLight = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSeparatorShowInBrowser = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemExchangeObjectFromBrowser = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ol = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemShowVariationsOfObject = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemShowVariations = new Priteza.Framework.UI.AdvancedMenuItem();
        this.om = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oo = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSelectTile = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pz = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSelectModule = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSelectWallboard = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oi = new Priteza.Framework.UI.AdvancedMenuItem();
        this.of = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m = new Priteza.Framework.UI.AdvancedMenuItem();
        this.M = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemSeparatorProperties = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qk = new Priteza.Framework.UI.AdvancedMenuItem();
        this.U = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pk = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pa = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m_menuItemAnimateOpenCloseAllObjects = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qm = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qo = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qn = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qp = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qq = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qr = new Priteza.Framework.UI.AdvancedMenuItem();
        this.SuspendLayout();
        // 
        // m_contextMenu3dProperties
        // 
        this.m_contextMenu3dProperties.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.os,
                                                                        this.w,
                                                                        this.m_menuItemCopy,
                                                                        this.m_menuItemPaste,
                                                                        this.pj,
                                                                        this.W,
                                                                        this.pm,
                                                                        this.pn,
                                                                        this.oq,
                                                                        this.op,
                                                                        this.pe,
                                                                        this.pf,
                                                                        this.m_menuItemFitToTileGrid,
                                                                        this.qm,
                                                                        this.qp,
                                                                        this.m_separatorRegionFrontBack,
                                                                        this.m_menuItemBringRegionToFront,
                                                                        this.m_menuItemSendRegionToBack,
                                                                        this.X,
                                                                        this.x,
                                                                        this.y,
                                                                        this.p,
                                                                        this.pc,
                                                                        this.m_menuItemSaveToLibrary,
                                                                        this.m_menuItemSaveToDB,
                                                                        this.P,
                                                                        this.q,
                                                                        this.pr,
                                                                        this.pu,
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
                                                                        this.ot,
                                                                        this.oc,
                                                                        this.ny,
                                                                        this.ox,
                                                                        this.i,
                                                                        this.od,
                                                                        this.Y,
                                                                        this.Z,
                                                                        this.m_menuItemFlyAroundRoom,
                                                                        this.m_menuItemAnimate,
                                                                        this.m_menuItemAnimateOpenCloseAllObjects,
                                                                        this.og,
                                                                        this.ok,
                                                                        this.oj,
                                                                        this.oh,
                                                                        this.r,
                                                                        this.m_menuItemSwitchOnObjectLight,
                                                                        this.m_menuItemSeparatorShowInBrowser,
                                                                        this.m_menuItemExchangeObjectFromBrowser,
                                                                        this.ol,
                                                                        this.m_menuItemShowVariationsOfObject,
                                                                        this.m_menuItemShowVariations,
                                                                        this.om,
                                                                        this.oo,
                                                                        this.m_menuItemSelectTile,
                                                                        this.pz,
                                                                        this.m_menuItemSelectModule,
                                                                        this.m_menuItemSelectWallboard,
                                                                        this.oi,
                                                                        this.of,
                                                                        this.m,
                                                                        this.M,
                                                                        this.m_menuItemSeparatorProperties,
                                                                        this.qk,
                                                                        this.U,
                                                                        this.pk,
                                                                        this.pa});
        this.m_contextMenu3dProperties.Name = "m_contextMenu3dProperties";
        this.m_contextMenu3dProperties.Popup += new System.EventHandler(this.OnViewMenuPopup);
        // 
        // m_menuItemVisualizationEffects
        // 
        this.os.Index = 0;
        this.os.Name = "m_menuItemVisualizationEffects";
        this.os.Text = "Visualization Effects";
        this.os.Click += new System.EventHandler(this.OnVisualizationEffectsClick);
        // 
        // m_menuItemSeparatorCopyPaste
        // 
        this.w.Index = 1;
        this.w.Name = "m_menuItemSeparatorCopyPaste";
        this.w.Text = "-";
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
        this.pj.Index = 4;
        this.pj.Shortcut = System.Windows.Forms.Shortcut.Del;
        this.pj.Name = "m_menuItemDeleteRegionTiles";
        this.pj.Text = "Delete tiles from region";
        this.pj.Click += new System.EventHandler(this.OnDeleteRegionTilesClick);
        // 
        // m_menuItemDelete
        // 
        this.W.Index = 5;
        this.W.Shortcut = System.Windows.Forms.Shortcut.Del;
        this.W.Name = "m_menuItemDelete";
        this.W.Text = "Delete";
        this.W.Click += new System.EventHandler(this.OnDeleteClick);
        // 
        // m_menuItemDeleteWallRegions
        // 
        this.pm.Index = 6;
        this.pm.Name = "m_menuItemDeleteWallRegions";
        this.pm.Text = "Delete wall`s regions";
        this.pm.Click += new System.EventHandler(this.OnDeleteWallRegionsClick);
        //                     
        // m_menuItemMergeRegions
        //                     
        this.pn.Index = 7;
        this.pn.Name = "m_menuItemMergeRegions";
        this.pn.Text = "Merge regions";
        this.pn.Click += new System.EventHandler(this.OnMergeRegionsClick);
        // 
        // m_separatorEditing
        // 
        this.oq.Index = 8;
        this.oq.Text = "-";
        // 
        // m_menuItemEditObject
        // 
        this.op.Index = 9;
        this.op.Name = "m_menuItemEditObject";
        this.op.Text = "Edit";
        this.op.Click += new System.EventHandler(this.OnEditObjectClick);
        // 
        // m_menuItemMirrorObject
        // 
        this.pe.Index = 10;
        this.pe.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.pg,
                                                                        this.ph});
        this.pe.Name = "m_menuItemMirrorObject";
        this.pe.Text = "Mirror";
        // 
        // m_menuItemMirrorX
        // 
        this.pg.Index = 0;
        this.pg.Name = "m_menuItemMirrorX";
        this.pg.Text = "X";
        this.pg.Click += new System.EventHandler(this.OnMirrorXClick);
        // 
        // m_menuItemMirrorY
        // 
        this.ph.Index = 1;
        this.ph.Name = "m_menuItemMirrorY";
        this.ph.Text = "Y";
        this.ph.Click += new System.EventHandler(this.OnMirrorYClick);
        // 
        // m_menuItemUnjoinSurfaces
        // 
        this.pf.Index = 11;
        this.pf.Name = "m_menuItemUnjoinSurfaces";
        this.pf.Text = "Unjoin surfaces";
        this.pf.Click += new System.EventHandler(this.OnUnjoinSurfacesClick);
        // 
        // m_menuItemFitToTileGrid
        // 
        this.m_menuItemFitToTileGrid.Index = 12;
        this.m_menuItemFitToTileGrid.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.qf,
                                                                        this.qg,
                                                                        this.qh,
                                                                        this.qi});
        this.m_menuItemFitToTileGrid.Name = "m_menuItemFitToTileGrid";
        this.m_menuItemFitToTileGrid.Text = "Fit to tile grid";
        // 
        // m_menuItemCreateContinuousImage
        // 
        this.qm.Index = 13;
        this.qm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.qn,
                                                                        this.qo});
        this.qm.Name = "m_menuItemCreateContinuousImage";
        this.qm.Text = "Create continuous image";
        // 
        // m_menuItemCreateContinuousImageHorizontally
        // 
        this.qn.Index = 0;
        this.qn.Name = "m_menuItemCreateContinuousImageHorizontally";
        this.qn.Text = "Horizontally";
        this.qn.Click += new System.EventHandler(this.CreateContinuousImageHorizontallyClick);
        // 
        // m_menuItemCreateContinuousImageVertically
        // 
        this.qo.Index = 1;
        this.qo.Name = "m_menuItemCreateContinuousImageVertically";
        this.qo.Text = "Vertically";
        this.qo.Click += new System.EventHandler(this.CreateContinuousImageVerticallyClick);
        // 
        // m_menuItemConvertRegionToTechnical
        // 
        this.qp.Index = 14;
        this.qp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.qq,
                                                                        this.qr});
        this.qp.Name = "m_menuItemConvertRegionToTechnical";
        this.qp.Text = "Convert to technical";
        // 
        // m_menuItemConvertRegionToElectrical
        // 
        this.qq.Index = 0;
        this.qq.Name = "m_menuItemConvertRegionToElectrical";
        this.qq.Text = "Electrical";
        this.qq.Click += new System.EventHandler(this.ConvertRegionToElectricalClick);
        // 
        // m_menuItemConvertRegionToPlumbing
        // 
        this.qr.Index = 1;
        this.qr.Name = "m_menuItemConvertRegionToPlumbing";
        this.qr.Text = "Plumbing";
        this.qr.Click += new System.EventHandler(this.ConvertRegionToPlumbingClick);
        // 
        // m_menuItemFitToTileGridNearestSides
        // 
        this.qf.Index = 0;
        this.qf.Name = "m_menuItemFitToTileGridNearestSides";
        this.qf.Text = "Nearest joints";
        this.qf.Click += new System.EventHandler(this.FitNearestJointsClick);
        // 
        // m_menuItemFitObjectToTileGrid
        // 
        this.qg.Index = 1;
        this.qg.Name = "m_menuItemFitObjectToTileGrid";
        this.qg.Text = "All joints";
        this.qg.Click += new System.EventHandler(this.FitAllJointsClick);
        // 
        // m_menuItemFitToFloorTileGrid
        // 
        this.qh.Index = 2;
        this.qh.Name = "m_menuItemFitToFloorTileGrid";
        this.qh.Text = "On floor";
        this.qh.Click += new System.EventHandler(this.FitOnFloorClick);
        // 
        // m_menuItemFitToWallTileGrid
        // 
        this.qi.Index = 3;
        this.qi.Name = "m_menuItemFitToWallTileGrid";
        this.qi.Text = "On wall";
        this.qi.Click += new System.EventHandler(this.FitOnWallClick);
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
        this.X.Index = 18;
        this.X.Name = "m_menuItemSeparatorOnOff";
        this.X.Text = "-";
        // 
        // m_menuItemOnOffLight
        // 
        this.x.Index = 19;
        this.x.Name = "m_menuItemOnOffLight";
        this.x.Text = "On/Off";
        this.x.Click += new System.EventHandler(this.OnLightOnOffClick);
        // 
        // m_menuItemLightDropShadow
        // 
        this.y.Index = 20;
        this.y.Name = "m_menuItemLightDropShadow";
        this.y.Text = "Drop shadow";
        this.y.Click += new System.EventHandler(this.OnLightDropShadowClick);
        // 
        // m_menuItemSeparatorGroup
        // 
        this.p.Index = 21;
        this.p.Name = "m_menuItemSeparatorGroup";
        this.p.Text = "-";
        // 
        // m_menuItemGrouping
        // 
        this.pc.Index = 22;
        this.pc.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.m_menuItemGroup,
                                                                        this.m_menuItemUngroup});
        this.pc.Name = "m_menuItemGrouping";
        this.pc.Text = "Grouping";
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
        this.P.Index = 25;
        this.P.Name = "m_menuItemDivideIntoParts";
        this.P.Text = "Divide into parts";
        this.P.Click += new System.EventHandler(this.OnDivideIntoPartsClick);
        // 
        // m_menuItemReleaseWater
        // 
        this.q.Index = 26;
        this.q.Name = "m_menuItemReleaseWater";
        this.q.Text = "Release water";
        this.q.Click += new System.EventHandler(this.OnReleaseWaterClick);
        // 
        // m_menuItemConvertIntoMural
        // 
        this.pr.Index = 27;
        this.pr.Name = "m_menuItemConvertIntoMural";
        this.pr.Text = "Convert into mural";
        this.pr.Click += new System.EventHandler(this.OnConvertIntoMuralClick);
        // 
        // m_menuItemCreateLightInsideAperture
        // 
        this.pu.Index = 28;
        this.pu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.pv,
                                                                        this.pw,
                                                                        this.px,
                                                                        this.py});
        this.pu.Name = "m_menuItemCreateLightInsideAperture";
        this.pu.Text = "Create light inside the niche/hole";
        // 
        // m_menuItemCreateFocusLightInsideAperture
        // 
        this.pv.Index = 0;
        this.pv.Name = "m_menuItemCreateFocusLightInsideAperture";
        this.pv.Text = "Focus light";
        this.pv.Click += new System.EventHandler(this.OnFocusLightClick);
        // 
        // m_menuItemCreateLedBackLightInsideAperture
        // 
        this.pw.Index = 1;
        this.pw.Name = "m_menuItemCreateLedBackLightInsideAperture";
        this.pw.Text = "LED back";
        this.pw.Click += new System.EventHandler(this.OnLedBackLightClick);
        // 
        // m_menuItemCreateLedCenterLightInsideAperture
        // 
        this.px.Index = 2;
        this.px.Name = "m_menuItemCreateLedCenterLightInsideAperture";
        this.px.Text = "LED center";
        this.px.Click += new System.EventHandler(this.OnLedCenterLightClick);
        // 
        // m_menuItemCreateLedFrontLightInsideAperture
        // 
        this.py.Index = 3;
        this.py.Name = "m_menuItemCreateLedFrontLightInsideAperture";
        this.py.Text = "LED front";
        this.py.Click += new System.EventHandler(this.OnLedFrontLightClick);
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
        this.ot.Index = 41;
        this.ot.Name = "m_menuItemOtherViewpoints";
        this.ot.Text = "Other";
        // 
        // m_menuItemSeparator3DSettings
        // 
        this.oc.Index = 42;
        this.oc.Name = "m_menuItemSeparator3DSettings";
        this.oc.Text = "-";
        // 
        // m_menuItem3DSettings
        // 
        this.ny.Index = 43;
        this.ny.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.ow,
                                                                        this.I,
                                                                        this.pt,
                                                                        this.ou,
                                                                        this.nz,
                                                                        this.oa,
                                                                        this.H,
                                                                        this.oe});
        this.ny.Name = "m_menuItem3DSettings";
        this.ny.Text = "3D Settings";
        // 
        // m_menuItemReflection
        // 
        this.ow.Index = 0;
        this.ow.Name = "m_menuItemReflection";
        this.ow.Text = "Reflection";
        this.ow.Click += new System.EventHandler(this.OnReflectionClick);
        // 
        // m_menuItemShadows
        // 
        this.I.Index = 1;
        this.I.Name = "m_menuItemShadows";
        this.I.Text = "Shadows";
        this.I.Click += new System.EventHandler(this.OnShadowsClick);
        // 
        // m_menuItemGI
        // 
        this.pt.Index = 2;
        this.pt.Name = "m_menuItemGI";
        this.pt.Text = "Global illumination";
        this.pt.Click += new System.EventHandler(this.OnGlobalIlluminationClick);
        // 
        // m_menuItem3DSettingsSeparator1
        // 
        this.ou.Index = 3;
        this.ou.Name = "m_menuItem3DSettingsSeparator1";
        this.ou.Text = "-";
        // 
        // m_menuItem3DTiles
        // 
        this.nz.Index = 4;
        this.nz.Name = "m_menuItem3DTiles";
        this.nz.Text = "3D Tiles";
        this.nz.Click += new System.EventHandler(this.Toggle3DTiles);
        // 
        // m_menuItemBumpedBorders
        // 
        this.oa.Index = 5;
        this.oa.Name = "m_menuItemBumpedBorders";
        this.oa.Text = "3D Borders";
        this.oa.Click += new System.EventHandler(this.ToggleBumpedBorders);
        // 
        // m_menuItem3DSettingsSeparator2
        // 
        this.H.Index = 6;
        this.H.Name = "m_menuItem3DSettingsSeparator2";
        this.H.Text = "-";
        // 
        // m_menuItemHighlightSelection
        // 
        this.oe.Index = 7;
        this.oe.Name = "m_menuItemHighlightSelection";
        this.oe.Text = "Highlight Selection";
        this.oe.Click += new System.EventHandler(this.ToggleHighlightSelection);
        // 
        // m_menuItemIsCurtainsEnabled
        // 
        this.ox.Index = 44;
        this.ox.Name = "m_menuItemIsCurtainsEnabled";
        this.ox.Text = "Enable Curtains";
        this.ox.Click += new System.EventHandler(this.OnCurtainsClick);
        // 
        // m_menuItemFullScreen
        // 
        this.i.Index = 45;
        this.i.Shortcut = System.Windows.Forms.Shortcut.F11;
        this.i.Name = "m_menuItemFullScreen";
        this.i.Text = "Full Screen";
        this.i.Click += new System.EventHandler(this.OnFullScreenClick);
        // 
        // m_menuItemSeparatorHideObject
        // 
        this.od.Index = 46;
        this.od.Name = "m_menuItemSeparatorHideObject";
        this.od.Text = "-";
        // 
        // m_menuItemShowIn2D
        // 
        this.Y.Index = 47;
        this.Y.Name = "m_menuItemShowIn2D";
        this.Y.Text = "Show in 2D";
        this.Y.Click += new System.EventHandler(this.OnShowIn2DClick);
        // 
        // m_menuItemChangeOverlapType
        // 
        this.Z.Index = 48;
        this.Z.Name = "m_menuItemChangeOverlapType";
        this.Z.Text = "Change overlap type";
        this.Z.Click += new System.EventHandler(this.OnEdgeOverlapClick);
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
        this.og.Index = 52;
        this.og.Name = "m_menuItemHideObject";
        this.og.Text = "Hide object";
        this.og.Click += new System.EventHandler(this.OnShowElementClick);
        // 
        // m_menuItemShowHiddenObjectsList
        // 
        this.ok.Index = 53;
        this.ok.Name = "m_menuItemShowHiddenObjectsList";
        this.ok.Text = "Show hidden object";
        // 
        // m_menuItemShowHiddenObjects
        // 
        this.oj.Index = 54;
        this.oj.Name = "m_menuItemShowHiddenObjects";
        this.oj.Text = "Show all hidden objects";
        this.oj.Click += new System.EventHandler(this.OnShowAllHiddenClick);
        // 
        // m_menuItemDisableAutohideObject
        // 
        this.oh.Index = 55;
        this.oh.Name = "m_menuItemDisableAutohideObject";
        this.oh.Text = "Disable auto-hide object";
        this.oh.Click += new System.EventHandler(this.OnAutohideToggleClick);
        // 
        // m_menuItemSwitchOffObjectLight
        // 
        this.r.Index = 56;
        this.r.Name = "m_menuItemSwitchOffObjectLight";
        this.r.Text = "Switch off Light";
        this.r.Click += new System.EventHandler(this.OnObjectLightClick);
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
        this.ol.Index = 60;
        this.ol.Name = "m_menuItemShowObjectInDatabase";
        this.ol.Text = "Show object in Browser";
        this.ol.Visible = false;
        this.ol.Click += new System.EventHandler(this.OnShowObjectInBrowserClick);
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
        this.om.Index = 63;
        this.om.Name = "m_menuSaveTileToDatabase";
        this.om.Text = "Save to database";
        this.om.Click += new System.EventHandler(this.OnSaveTileToDatabaseClick);
        // 
        // m_menuItemShowTileParquetInBrowser
        // 
        this.oo.Index = 64;
        this.oo.Name = "m_menuItemShowTileParquetInBrowser";
        this.oo.Text = "Show tile in Browser";
        this.oo.Click += new System.EventHandler(this.OnShowTileInBrowserClick);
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
        this.pz.Index = 66;
        this.pz.Name = "m_menuItemReplaceTile";
        this.pz.Text = "Replace tile";
        this.pz.Click += new System.EventHandler(this.OnReplaceTileClick);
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
        this.oi.Index = 69;
        this.oi.Name = "m_menuItemSeparatorBasket";
        this.oi.Text = "-";
        // 
        // m_menuItemAddToBasket
        // 
        this.of.Index = 70;
        this.of.Name = "m_menuItemAddToBasket";
        this.of.Text = "Add to Basket";
        // 
        // m_menuItemAddAllToBasket
        // 
        this.m.Index = 71;
        this.m.Name = "m_menuItemAddAllToBasket";
        this.m.Text = "Add All Objects to Basket";
        // 
        // m_menuItemAddAllTilesToBasket
        // 
        this.M.Index = 72;
        this.M.Name = "m_menuItemAddAllTilesToBasket";
        this.M.Text = "Add All Tiles to Basket";
        // 
        // m_menuItemSeparatorProperties
        // 
        this.m_menuItemSeparatorProperties.Index = 73;
        this.m_menuItemSeparatorProperties.Name = "m_menuItemSeparatorProperties";
        this.m_menuItemSeparatorProperties.Text = "-";
        // 
        // m_menuItemShowerDrainSystemProperties
        // 
        this.qk.Index = 74;
        this.qk.Name = "m_menuItemShowerDrainSystemProperties";
        this.qk.Text = "Shower drain system properties";
        this.qk.Click += new System.EventHandler(this.ShowerDrainPropertiesClick);
        // 
        // m_menuItemTileRegionProperties
        // 
        this.U.Index = 75;
        this.U.Name = "m_menuItemTileRegionProperties";
        this.U.Text = "Tile region properties";
        this.U.Click += new System.EventHandler(this.OnTileRegionPropertiesClick);
        // 
        // m_menuItemTexturedRegionProperties
        // 
        this.pk.Index = 76;
        this.pk.Name = "m_menuItemTexturedRegionProperties";
        this.pk.Text = "Show textured region\'s properties";
        this.pk.Click += new System.EventHandler(this.OnTexturedRegionPropertiesClick);
        // 
        // m_menuItemProperties
        // 
        this.pa.Enabled = false;
        this.pa.Index = 77;
        this.pa.Name = "m_menuItemProperties";
        this.pa.Text = "Properties";
        this.pa.Click += new System.EventHandler(this.OnPropertiesClick);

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
