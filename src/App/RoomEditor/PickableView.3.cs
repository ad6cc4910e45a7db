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
        this.oz = new System.Windows.Forms.ContextMenu();
        this.os = new Priteza.Framework.UI.AdvancedMenuItem();
        this.w = new Priteza.Framework.UI.AdvancedMenuItem();
        this.V = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pd = new Priteza.Framework.UI.AdvancedMenuItem();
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
        this.qj = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qf = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qg = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qh = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qi = new Priteza.Framework.UI.AdvancedMenuItem();
        this.po = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pp = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pq = new Priteza.Framework.UI.AdvancedMenuItem();
        this.X = new Priteza.Framework.UI.AdvancedMenuItem();
        this.x = new Priteza.Framework.UI.AdvancedMenuItem();
        this.y = new Priteza.Framework.UI.AdvancedMenuItem();
        this.p = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pc = new Priteza.Framework.UI.AdvancedMenuItem();
        this.N = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pb = new Priteza.Framework.UI.AdvancedMenuItem();
        this.O = new Priteza.Framework.UI.AdvancedMenuItem();
        this.t = new Priteza.Framework.UI.AdvancedMenuItem();
        this.P = new Priteza.Framework.UI.AdvancedMenuItem();
        this.q = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pr = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pu = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pv = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pw = new Priteza.Framework.UI.AdvancedMenuItem();
        this.px = new Priteza.Framework.UI.AdvancedMenuItem();
        this.py = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oy = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ob = new Priteza.Framework.UI.AdvancedMenuItem();
        this.nx = new Priteza.Framework.UI.AdvancedMenuItem();
        this.nt = new Priteza.Framework.UI.AdvancedMenuItem();
        this.nu = new Priteza.Framework.UI.AdvancedMenuItem();
        this.nv = new Priteza.Framework.UI.AdvancedMenuItem();
        this.nw = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qa = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qb = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qc = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qd = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qe = new Priteza.Framework.UI.AdvancedMenuItem();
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
        this.pi = new Priteza.Framework.UI.AdvancedMenuItem();
        this.T = new Priteza.Framework.UI.AdvancedMenuItem();
        this.og = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oh = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ok = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oj = new Priteza.Framework.UI.AdvancedMenuItem();
        this.r = new Priteza.Framework.UI.AdvancedMenuItem();
        this.R = new Priteza.Framework.UI.AdvancedMenuItem();
        this.z = new Priteza.Framework.UI.AdvancedMenuItem();
        this.u = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ol = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ov = new Priteza.Framework.UI.AdvancedMenuItem();
        this.Q = new Priteza.Framework.UI.AdvancedMenuItem();
        this.om = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oo = new Priteza.Framework.UI.AdvancedMenuItem();
        this.s = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pz = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pl = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ps = new Priteza.Framework.UI.AdvancedMenuItem();
        this.oi = new Priteza.Framework.UI.AdvancedMenuItem();
        this.of = new Priteza.Framework.UI.AdvancedMenuItem();
        this.m = new Priteza.Framework.UI.AdvancedMenuItem();
        this.M = new Priteza.Framework.UI.AdvancedMenuItem();
        this.n = new Priteza.Framework.UI.AdvancedMenuItem();
        this.qk = new Priteza.Framework.UI.AdvancedMenuItem();
        this.U = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pk = new Priteza.Framework.UI.AdvancedMenuItem();
        this.pa = new Priteza.Framework.UI.AdvancedMenuItem();
        this.ql = new Priteza.Framework.UI.AdvancedMenuItem();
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
        this.oz.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.os,
                                                                        this.w,
                                                                        this.V,
                                                                        this.pd,
                                                                        this.pj,
                                                                        this.W,
                                                                        this.pm,
                                                                        this.pn,
                                                                        this.oq,
                                                                        this.op,
                                                                        this.pe,
                                                                        this.pf,
                                                                        this.qj,
                                                                        this.qm,
                                                                        this.qp,
                                                                        this.po,
                                                                        this.pp,
                                                                        this.pq,
                                                                        this.X,
                                                                        this.x,
                                                                        this.y,
                                                                        this.p,
                                                                        this.pc,
                                                                        this.O,
                                                                        this.t,
                                                                        this.P,
                                                                        this.q,
                                                                        this.pr,
                                                                        this.pu,
                                                                        this.oy,
                                                                        this.ob,
                                                                        this.nx,
                                                                        this.nt,
                                                                        this.nu,
                                                                        this.nv,
                                                                        this.nw,
                                                                        this.qa,
                                                                        this.qb,
                                                                        this.qc,
                                                                        this.qd,
                                                                        this.qe,
                                                                        this.ot,
                                                                        this.oc,
                                                                        this.ny,
                                                                        this.ox,
                                                                        this.i,
                                                                        this.od,
                                                                        this.Y,
                                                                        this.Z,
                                                                        this.pi,
                                                                        this.T,
                                                                        this.ql,
                                                                        this.og,
                                                                        this.ok,
                                                                        this.oj,
                                                                        this.oh,
                                                                        this.r,
                                                                        this.R,
                                                                        this.z,
                                                                        this.u,
                                                                        this.ol,
                                                                        this.ov,
                                                                        this.Q,
                                                                        this.om,
                                                                        this.oo,
                                                                        this.s,
                                                                        this.pz,
                                                                        this.pl,
                                                                        this.ps,
                                                                        this.oi,
                                                                        this.of,
                                                                        this.m,
                                                                        this.M,
                                                                        this.n,
                                                                        this.qk,
                                                                        this.U,
                                                                        this.pk,
                                                                        this.pa});
        this.oz.Name = "m_contextMenu3dProperties";
        this.oz.Popup += new System.EventHandler(this.OnViewMenuPopup);
        // 
        // m_menuItemVisualizationEffects
        // 
        this.os.Index = 0;
        this.os.Name = "m_menuItemVisualizationEffects";
        this.os.Text = "Visualization Effects";
        this.os.Click += new System.EventHandler(this.tv);
        // 
        // m_menuItemSeparatorCopyPaste
        // 
        this.w.Index = 1;
        this.w.Name = "m_menuItemSeparatorCopyPaste";
        this.w.Text = "-";
        // 
        // m_menuItemCopy
        // 
        this.V.Index = 2;
        this.V.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
        this.V.Name = "m_menuItemCopy";
        this.V.Text = "Copy";
        this.V.Click += new System.EventHandler(this.ul);
        // 
        // m_menuItemPaste
        // 
        this.pd.Index = 3;
        this.pd.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
        this.pd.Name = "m_menuItemPaste";
        this.pd.Text = "Paste";
        this.pd.Click += new System.EventHandler(this.uk);
        // 
        // m_menuItemDeleteRegionTiles
        // 
        this.pj.Index = 4;
        this.pj.Shortcut = System.Windows.Forms.Shortcut.Del;
        this.pj.Name = "m_menuItemDeleteRegionTiles";
        this.pj.Text = "Delete tiles from region";
        this.pj.Click += new System.EventHandler(this.uo);
        // 
        // m_menuItemDelete
        // 
        this.W.Index = 5;
        this.W.Shortcut = System.Windows.Forms.Shortcut.Del;
        this.W.Name = "m_menuItemDelete";
        this.W.Text = "Delete";
        this.W.Click += new System.EventHandler(this.un);
        // 
        // m_menuItemDeleteWallRegions
        // 
        this.pm.Index = 6;
        this.pm.Name = "m_menuItemDeleteWallRegions";
        this.pm.Text = "Delete wall`s regions";
        this.pm.Click += new System.EventHandler(this.up);
        //                     
        // m_menuItemMergeRegions
        //                     
        this.pn.Index = 7;
        this.pn.Name = "m_menuItemMergeRegions";
        this.pn.Text = "Merge regions";
        this.pn.Click += new System.EventHandler(this.__n7c3180d2b8be768e432a0e55);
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
        this.op.Click += new System.EventHandler(this.tt);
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
        this.pg.Click += new System.EventHandler(this.vg);
        // 
        // m_menuItemMirrorY
        // 
        this.ph.Index = 1;
        this.ph.Name = "m_menuItemMirrorY";
        this.ph.Text = "Y";
        this.ph.Click += new System.EventHandler(this.vh);
        // 
        // m_menuItemUnjoinSurfaces
        // 
        this.pf.Index = 11;
        this.pf.Name = "m_menuItemUnjoinSurfaces";
        this.pf.Text = "Unjoin surfaces";
        this.pf.Click += new System.EventHandler(this.vj);
        // 
        // m_menuItemFitToTileGrid
        // 
        this.qj.Index = 12;
        this.qj.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.qf,
                                                                        this.qg,
                                                                        this.qh,
                                                                        this.qi});
        this.qj.Name = "m_menuItemFitToTileGrid";
        this.qj.Text = "Fit to tile grid";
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
        this.po.Index = 15;
        this.po.Name = "m_separatorRegionFrontBack";
        this.po.Text = "-";
        // 
        // m_menuItemBringRegionToFront
        // 
        this.pp.Index = 16;
        this.pp.Name = "m_menuItemBringRegionToFront";
        this.pp.Text = "Bring to front";
        this.pp.Click += new System.EventHandler(this.uw);
        // 
        // m_menuItemSendRegionToBack
        // 
        this.pq.Index = 17;
        this.pq.Name = "m_menuItemSendRegionToBack";
        this.pq.Text = "Send to back";
        this.pq.Click += new System.EventHandler(this.ux);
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
        this.x.Click += new System.EventHandler(this.uq);
        // 
        // m_menuItemLightDropShadow
        // 
        this.y.Index = 20;
        this.y.Name = "m_menuItemLightDropShadow";
        this.y.Text = "Drop shadow";
        this.y.Click += new System.EventHandler(this.ur);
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
                                                                        this.N,
                                                                        this.pb});
        this.pc.Name = "m_menuItemGrouping";
        this.pc.Text = "Grouping";
        // 
        // m_menuItemGroup
        // 
        this.N.Index = 0;
        this.N.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
        this.N.Name = "m_menuItemGroup";
        this.N.Text = "Group";
        this.N.Click += new System.EventHandler(this.uz);
        // 
        // m_menuItemUngroup
        // 
        this.pb.Index = 1;
        this.pb.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
        this.pb.Name = "m_menuItemUngroup";
        this.pb.Text = "Ungroup";
        this.pb.Click += new System.EventHandler(this.va);
        // 
        // m_menuItemSaveToLibrary
        // 
        this.O.Index = 23;
        this.O.Name = "m_menuItemSaveToLibrary";
        this.O.Text = "Save to library";
        this.O.Click += new System.EventHandler(this.vb);
        // 
        // m_menuItemSaveToDB
        // 
        this.t.Index = 24;
        this.t.Name = "m_menuItemSaveToDB";
        this.t.Text = "Save to custom database";
        // 
        // m_menuItemDivideIntoParts
        // 
        this.P.Index = 25;
        this.P.Name = "m_menuItemDivideIntoParts";
        this.P.Text = "Divide into parts";
        this.P.Click += new System.EventHandler(this.vc);
        // 
        // m_menuItemReleaseWater
        // 
        this.q.Index = 26;
        this.q.Name = "m_menuItemReleaseWater";
        this.q.Text = "Release water";
        this.q.Click += new System.EventHandler(this.vd);
        // 
        // m_menuItemConvertIntoMural
        // 
        this.pr.Index = 27;
        this.pr.Name = "m_menuItemConvertIntoMural";
        this.pr.Text = "Convert into mural";
        this.pr.Click += new System.EventHandler(this.um);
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
        this.pv.Click += new System.EventHandler(this.vq);
        // 
        // m_menuItemCreateLedBackLightInsideAperture
        // 
        this.pw.Index = 1;
        this.pw.Name = "m_menuItemCreateLedBackLightInsideAperture";
        this.pw.Text = "LED back";
        this.pw.Click += new System.EventHandler(this.vr);
        // 
        // m_menuItemCreateLedCenterLightInsideAperture
        // 
        this.px.Index = 2;
        this.px.Name = "m_menuItemCreateLedCenterLightInsideAperture";
        this.px.Text = "LED center";
        this.px.Click += new System.EventHandler(this.vs);
        // 
        // m_menuItemCreateLedFrontLightInsideAperture
        // 
        this.py.Index = 3;
        this.py.Name = "m_menuItemCreateLedFrontLightInsideAperture";
        this.py.Text = "LED front";
        this.py.Click += new System.EventHandler(this.vt);
        // 
        // m_menuItemSeparatorViewpoints
        // 
        this.oy.Index = 29;
        this.oy.Name = "m_menuItemSeparatorViewpoints";
        this.oy.Text = "-";
        // 
        // m_menuItemTopViewpoint
        // 
        this.ob.Index = 30;
        this.ob.Name = "m_menuItemTopViewpoint";
        this.ob.Text = "Top";
        this.ob.Click += new System.EventHandler(this.__n6a9426be6f781a897955309b);
        // 
        // m_menuItemCenterViewpoint
        // 
        this.nx.Index = 31;
        this.nx.Name = "m_menuItemCenterViewpoint";
        this.nx.Text = "Center";
        this.nx.Click += new System.EventHandler(this.__n6a9426be6f781a897955309b);
        // 
        // m_menuItemLeftViewpoint
        // 
        this.nt.Index = 32;
        this.nt.Name = "m_menuItemLeftViewpoint";
        this.nt.Text = "Left";
        this.nt.Click += new System.EventHandler(this.__n6a9426be6f781a897955309b);
        // 
        // m_menuItemRightViewpoint
        // 
        this.nu.Index = 33;
        this.nu.Name = "m_menuItemRightViewpoint";
        this.nu.Text = "Right";
        this.nu.Click += new System.EventHandler(this.__n6a9426be6f781a897955309b);
        // 
        // m_menuItemBackViewpoint
        // 
        this.nv.Index = 34;
        this.nv.Name = "m_menuItemBackViewpoint";
        this.nv.Text = "Back";
        this.nv.Click += new System.EventHandler(this.__n6a9426be6f781a897955309b);
        // 
        // m_menuItemFrontViewpoint
        // 
        this.nw.Index = 35;
        this.nw.Name = "m_menuItemFrontViewpoint";
        this.nw.Text = "Front";
        this.nw.Click += new System.EventHandler(this.__n6a9426be6f781a897955309b);
        // 
        // m_menuItemSideViewWashbasinViewpoint
        // 
        this.qa.Index = 36;
        this.qa.Name = "m_menuItemSideViewWashbasinViewpoint";
        this.qa.Text = "View washbasin";
        this.qa.Click += new System.EventHandler(this.__n6a9426be6f781a897955309b);
        // 
        // m_menuItemSideViewBathViewpoint
        // 
        this.qb.Index = 37;
        this.qb.Name = "m_menuItemSideViewBathViewpoint";
        this.qb.Text = "View bath";
        this.qb.Click += new System.EventHandler(this.__n6a9426be6f781a897955309b);
        // 
        // m_menuItemSideViewShowerViewpoint
        // 
        this.qc.Index = 38;
        this.qc.Name = "m_menuItemSideViewShowerViewpoint";
        this.qc.Text = "View shower";
        this.qc.Click += new System.EventHandler(this.__n6a9426be6f781a897955309b);
        // 
        // m_menuItemSideViewToiletViewpoint
        // 
        this.qd.Index = 39;
        this.qd.Name = "m_menuItemSideViewToiletViewpoint";
        this.qd.Text = "View wc";
        this.qd.Click += new System.EventHandler(this.__n6a9426be6f781a897955309b);
        // 
        // m_menuItemSideViewBidetViewpoint
        // 
        this.qe.Index = 40;
        this.qe.Name = "m_menuItemSideViewBidetViewpoint";
        this.qe.Text = "View bidet";
        this.qe.Click += new System.EventHandler(this.__n6a9426be6f781a897955309b);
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
        this.ow.Click += new System.EventHandler(this.tx);
        // 
        // m_menuItemShadows
        // 
        this.I.Index = 1;
        this.I.Name = "m_menuItemShadows";
        this.I.Text = "Shadows";
        this.I.Click += new System.EventHandler(this.tz);
        // 
        // m_menuItemGI
        // 
        this.pt.Index = 2;
        this.pt.Name = "m_menuItemGI";
        this.pt.Text = "Global illumination";
        this.pt.Click += new System.EventHandler(this.ua);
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
        this.ox.Click += new System.EventHandler(this.ty);
        // 
        // m_menuItemFullScreen
        // 
        this.i.Index = 45;
        this.i.Shortcut = System.Windows.Forms.Shortcut.F11;
        this.i.Name = "m_menuItemFullScreen";
        this.i.Text = "Full Screen";
        this.i.Click += new System.EventHandler(this.tw);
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
        this.Y.Click += new System.EventHandler(this.uv);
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
        this.pi.Index = 49;
        this.pi.Name = "m_menuItemFlyAroundRoom";
        this.pi.Text = "Fly around the room";
        this.pi.Click += new System.EventHandler(this.sa);
        // 
        // m_menuItemAnimate
        // 
        this.T.Index = 50;
        this.T.Name = "m_menuItemAnimate";
        this.T.Text = "Animate";
        this.T.Click += new System.EventHandler(this.ry);
        // 
        // m_menuItemAnimateOpenCloseAllObjects
        // 
        this.ql.Index = 51;
        this.ql.Name = "m_menuItemAnimateOpenCloseAllObjects";
        this.ql.Text = "Animate Open\\Close objects";
        this.ql.Click += new System.EventHandler(this.rz);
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
        this.r.Click += new System.EventHandler(this.uj);
        // 
        // m_menuItemSwitchOnObjectLight
        // 
        this.R.Index = 57;
        this.R.Name = "m_menuItemSwitchOnObjectLight";
        this.R.Text = "Switch on Light";
        this.R.Click += new System.EventHandler(this.uj);
        // 
        // m_menuItemSeparatorShowInBrowser
        // 
        this.z.Index = 58;
        this.z.Name = "m_menuItemSeparatorShowInBrowser";
        this.z.Text = "-";
        // 
        // m_menuItemExchangeObjectFromBrowser
        // 
        this.u.Index = 59;
        this.u.Name = "m_menuItemExchangeObjectFromBrowser";
        this.u.Text = "Exchange object with object from browser ";
        this.u.Click += new System.EventHandler(this.tp);
        // 
        // m_menuItemShowObjectInDatabase
        // 
        this.ol.Index = 60;
        this.ol.Name = "m_menuItemShowObjectInDatabase";
        this.ol.Text = "Show object in Browser";
        this.ol.Visible = false;
        this.ol.Click += new System.EventHandler(this.to);
        // 
        // m_menuItemShowVariationsOfObject
        // 
        this.ov.Index = 61;
        this.ov.Name = "m_menuItemShowVariationsOfObject";
        this.ov.Text = "Show variations of object";
        this.ov.Visible = false;
        this.ov.Click += new System.EventHandler(this.ub);
        // 
        // m_menuItemShowVariations
        // 
        this.Q.Index = 62;
        this.Q.Name = "m_menuItemShowVariations";
        this.Q.Text = "Show material variations";
        this.Q.Click += new System.EventHandler(this.ue);
        // 
        // m_menuSaveTileToDatabase
        // 
        this.om.Index = 63;
        this.om.Name = "m_menuSaveTileToDatabase";
        this.om.Text = "Save to database";
        this.om.Click += new System.EventHandler(this.tq);
        // 
        // m_menuItemShowTileParquetInBrowser
        // 
        this.oo.Index = 64;
        this.oo.Name = "m_menuItemShowTileParquetInBrowser";
        this.oo.Text = "Show tile in Browser";
        this.oo.Click += new System.EventHandler(this.tr);
        // 
        // m_menuItemSelectTile
        // 
        this.s.Index = 65;
        this.s.Name = "m_menuItemSelectTile";
        this.s.Text = "Select tile";
        this.s.Click += new System.EventHandler(this.ts);
        // 
        // m_menuItemReplaceTile
        // 
        this.pz.Index = 66;
        this.pz.Name = "m_menuItemReplaceTile";
        this.pz.Text = "Replace tile";
        this.pz.Click += new System.EventHandler(this.vu);
        // 
        // m_menuItemSelectModule
        // 
        this.pl.Index = 67;
        this.pl.Name = "m_menuItemSelectModule";
        this.pl.Text = "Select module";
        this.pl.Click += new System.EventHandler(this.vm);
        // 
        // m_menuItemSelectWallboard
        // 
        this.ps.Index = 68;
        this.ps.Name = "m_menuItemSelectWallboard";
        this.ps.Text = "Select Wall Board";
        this.ps.Click += new System.EventHandler(this.vn);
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
        this.n.Index = 73;
        this.n.Name = "m_menuItemSeparatorProperties";
        this.n.Text = "-";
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
        this.U.Click += new System.EventHandler(this.ug);
        // 
        // m_menuItemTexturedRegionProperties
        // 
        this.pk.Index = 76;
        this.pk.Name = "m_menuItemTexturedRegionProperties";
        this.pk.Text = "Show textured region\'s properties";
        this.pk.Click += new System.EventHandler(this.vl);
        // 
        // m_menuItemProperties
        // 
        this.pa.Enabled = false;
        this.pa.Index = 77;
        this.pa.Name = "m_menuItemProperties";
        this.pa.Text = "Properties";
        this.pa.Click += new System.EventHandler(this.ud);

        // 
        // View3D
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Margin = new System.Windows.Forms.Padding(6);
        this.Name = "View3D";
        this.Size = new System.Drawing.Size(2044, 1769);
        this.BackColorChanged += new System.EventHandler(this.so);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rp);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.qw);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rg);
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
        Priteza.Datamodel.Regions.TileRegion region = nh?.PickObject as Priteza.Datamodel.Regions.TileRegion;

        if (region?.TiledRegion != null)
        {
            ((EditCommands.IClickCommand)new EditCommands.TiledRegionHorizontalHandler(region?.TiledRegion)).Execute(this, System.EventArgs.Empty);
        }
    }
    private void CreateContinuousImageVerticallyClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Regions.TileRegion region = nh?.PickObject as Priteza.Datamodel.Regions.TileRegion;

        if (region?.TiledRegion != null)
        {
            ((EditCommands.IClickCommand)new EditCommands.TiledRegionFlagRule(region?.TiledRegion)).Execute(this, System.EventArgs.Empty);
        }
    }
    private void ConvertRegionToPlumbingClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Regions.VisibleRegion region = SceneLookup.GetRegionOf(nh?.PickObject) as Priteza.Datamodel.Regions.VisibleRegion;

        if (region == null)
        {
            return;
        }

        EditCommands.TechnicalRegionMaker.MakeTechnical(region, Priteza.Datamodel.Regions.TechnicalRegionTypes.Plumbing);
    }
    private void ConvertRegionToElectricalClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Regions.VisibleRegion region = SceneLookup.GetRegionOf(nh?.PickObject) as Priteza.Datamodel.Regions.VisibleRegion;

        if (region == null)
        {
            return;
        }

        EditCommands.TechnicalRegionMaker.MakeTechnical(region, Priteza.Datamodel.Regions.TechnicalRegionTypes.Electrical);
    }
    private void FitNearestJointsClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Architect.Construction construction = (nh?.PickObject as Priteza.Datamodel.Regions.Region)?.Surface?.Construction;
        Priteza.Datamodel.Architect.ConstructionFace face = (nh?.PickObject as Priteza.Datamodel.Regions.Region)?.Surface?.Face;
        if (construction == null)
        {
            construction = (nh?.PickObject as Priteza.Datamodel.Regions.TileRegion)?.Surface?.Construction;
            face = (nh?.PickObject as Priteza.Datamodel.Regions.TileRegion)?.Surface?.Face;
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
        Priteza.Datamodel.Architect.Construction construction = (nh?.PickObject as Priteza.Datamodel.Regions.Region)?.Surface?.Construction;
        if (construction == null)
        {
            construction = (nh?.PickObject as Priteza.Datamodel.Regions.TileRegion)?.Surface?.Construction;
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
        Priteza.Datamodel.Architect.Murals.StandardMural mural = ean() as Priteza.Datamodel.Architect.Murals.StandardMural;

        if (mural == null)
        {
            return;
        }

        new EditCommands.MuralFloorFitCommand(mural).Invoke(true);
    }
    private void FitOnWallClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Architect.Murals.StandardMural mural = ean() as Priteza.Datamodel.Architect.Murals.StandardMural;

        if (mural == null)
        {
            return;
        }

        new EditCommands.MuralWallFitCommand(mural).Invoke(true);
    }
    private void ShowerDrainPropertiesClick(object sender, System.EventArgs e)
    {
        Priteza.Datamodel.Architect.RoomElement element = ean();
        if (element == null)
        {
            element = eai();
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
