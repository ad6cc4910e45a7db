/*
 * Provides a zoom-window tool that shows a zoom cursor from the skin manager and keeps mouse and
 * corner state for a selection. It can also open a single shared, faintly tinted overlay window at
 * the mouse position.
 */
using EditorTools;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Skin;
using WPFControls.Controls;

namespace PlaceTools
{
  internal partial class ZoomWindowTool : ToolBase
  {
    private readonly Cursor zoomCursor;
    private bool isSelecting;
    private Point startMousePosition;

    /// <summary>
    /// Both corners start as NaN rather than the origin.
    /// </summary>
    private Priteza.Geom2D.Point2D firstCorner = Priteza.Geom2D.Point2D.NaN;
    private Priteza.Geom2D.Point2D secondCorner = Priteza.Geom2D.Point2D.NaN;

    public override string InternalDescription
    {
      get
      {
        return "Zoom Window 3DTool";
      }
    }

    public ZoomWindowTool(ToolManager2 toolManager)
      : base(toolManager)
    {
      this.zoomCursor = Priteza.Framework.Get.SkinManager.GetCursorById("zoom1.cur");
    }

    public override Cursor Cursor
    {
      get
      {
        return this.zoomCursor;
      }
    }

    /// <summary>
    /// Static, so one overlay window is shared by every instance of the tool.
    /// </summary>
    private static ViewSelectionWindow MainPictureForm { get; set; }


    private static void ShowSelectionWindow()
    {
      // The window is created only once; while it exists, later calls do nothing.
      if (MainPictureForm == null)
      {
        // Captured before Show because showing the new window can take activation away; it is
        // handed back at the end.
        Form activeForm = Form.ActiveForm;
        MainPictureForm = new ViewSelectionWindow();
        // An alpha of 20 out of 255 keeps the overlay almost transparent.
        MainPictureForm.Background = ColorSchema.ToBrush(Color.FromArgb(20, ColorSchema.ActiveControlColor));
        // Starts as a 1×1 window at the cursor.
        MainPictureForm.Width = 1;
        MainPictureForm.Height = 1;
        MainPictureForm.Left = Control.MousePosition.X;
        MainPictureForm.Top = Control.MousePosition.Y;
        MainPictureForm.Show();

        if (activeForm == null)
          return;
        activeForm.Activate();
      }
    }

    public override void Initialize()
    {
      base.Initialize();
    }

    protected override void Finish()
    {
      base.Finish();
    }

    public override void Deactivate()
    {
      base.Deactivate();
    }
  }
}
