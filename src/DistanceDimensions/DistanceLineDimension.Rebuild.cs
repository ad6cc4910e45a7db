/*
 * Rebuilds the drawing of a distance dimension. It first disables every primitive, and draws only
 * when the dimension is enabled and its two points differ. It then draws the dimension line offset
 * along direction, the extension lines back to the measured points, and a billboard at the line's
 * middle that shows the distance.
 */
using System.Globalization;
using Priteza.Geom3D;

namespace DistanceDimensions
{
    public partial class DistanceLineDimension
    {
        public override void Rebuild()
        {
            // Disabling everything first means the early return leaves nothing visible.
            foreach (var primitive in guiElement.Primitives)
                primitive.IsEnabled = false;
            if (!IsEnabled || startPoint == endPoint)
                return;
            Vector3D dir = direction;
            Point3D a = startPoint + dir * StartPointExtensionLineLength, b = endPoint + dir * EndPointExtensionLineLength;
            firstLines.Lines.Clear();
            firstLines.Lines.Add(new StreightLine3D(a, b));
            firstLines.Color = LinesColor;
            secondLines.Lines.Clear();
            // Zero-length extensions are skipped; when both are zero, secondLines stays empty and
            // gets disabled below.
            if (StartPointExtensionLineLength != 0)
                secondLines.Lines.Add(new StreightLine3D(startPoint, a));
            if (EndPointExtensionLineLength != 0)
                secondLines.Lines.Add(new StreightLine3D(endPoint, b));
            secondLines.Color = ExtensionLinesColor;
            foreach (var lines in new[] { firstLines, secondLines })
            {
                lines.DashWidth = DashWidth;
                lines.IsVisibleBehindObjectsInSpace = IsVisibleBehindObjectsInSpace;
                lines.IsEnabled = lines.Lines.Count > 0;
            }
            billboard.Position = new Point3D((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2);
            // The "0" format rounds to a whole number, so 1234.6 shows as 1235.
            billboard.Text = startPoint.Distance(endPoint).ToString("0", CultureInfo.CurrentCulture);
            billboard.Font = textFont;
            billboard.ForegroundColor = ValueColor;
            billboard.IsVisibleBehindObjectsInSpace = true;
            billboard.IsEnabled = ShowValue;
        }
    }
}
