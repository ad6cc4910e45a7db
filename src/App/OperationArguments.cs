/*
 * Builds argument arrays for operations, treating the operation key as a signature. Ask takes the
 * parameter list from a fixed table for keys that do not declare it, and otherwise from the key's
 * last parentheses. Each parameter is then resolved by its type name. File names and yes/no
 * answers come from dialogs, and the rest from the camera, the view size, the document, the
 * current selection or fixed defaults. A null array tells the caller not to run the operation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace App
{
    public static class OperationArguments
    {
        /// <summary>
        /// Maps keys whose signature lists no parameters to the parameter text Ask should use;
        /// SetEnvironment, for example, receives one Sky.
        /// </summary>
        private static readonly Dictionary<string, string> s_undeclared = new Dictionary<string, string>
        {
            { "void ExportToVRML()", "string fileName" },
            { "View3D.Controls::void SetEnvironment()", "Sky sky" },
            { "View3D.Controls::void SaveVideo()", "Control owner" },
        };

        public static object[] Ask(string key, Form owner)
        {
            string parameters;
            if (!s_undeclared.TryGetValue(key, out parameters))
            {
                int open = key.LastIndexOf('(');
                int close = key.LastIndexOf(')');
                // Takes the text between the last '(' and the last ')': "F(int width, int height)"
                // yields "int width, int height", and without a valid pair the result is an empty
                // array.
                parameters = open >= 0 && close > open ? key.Substring(open + 1, close - open - 1) : string.Empty;
            }
            var args = new List<object>();
            // RemoveEmptyEntries makes "()" and stray commas produce no parameters.
            foreach (string parameter in parameters.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] words = parameter.Trim().Split(' ');
                string type = words[0];
                // A parameter given only as a type uses the type as its name, so "Sky sky" and
                // "Sky" behave the same here.
                string name = words.Length > 1 ? words[1] : type;
                // A "void" entry, as in "(void)", adds nothing.
                if (type == "void")
                {
                    continue;
                }
                object value;
                // args.Count is the position among resolved arguments, which SizeF and Viewpoint
                // use to tell the first parameter from later ones.
                if (!TryResolve(key, type, name, args.Count, owner, out value))
                {
                    return null;
                }
                args.Add(value);
            }
            return args.ToArray();
        }

        private static bool TryResolve(string key, string type, string name, int index, Form owner, out object value)
        {
            Camera camera = Get.Camera;
            // Client size of the main view when the owner is the main form and has one, otherwise
            // 800×600.
            Size viewSize = (owner as MainPritezaForm)?.MainView?.ClientSize ?? new Size(800, 600);
            value = null;
            switch (type)
            {
                case "string":
                    value = AskFileName(key, owner);
                    return value != null;
                case "bool":
                    DialogResult answer = MessageBox.Show(owner, name + "?", key, MessageBoxButtons.YesNoCancel);
                    value = answer == DialogResult.Yes;
                    // Yes gives true and No gives false; Cancel aborts the whole call.
                    return answer != DialogResult.Cancel;
                case "int":
                    // Every int not named "height" gets the width, so "int width, int height"
                    // resolves to width, height.
                    value = name == "height" ? viewSize.Height : viewSize.Width;
                    return true;
                case "float":
                    // Only the names tilt and pan read those camera values; any other float name
                    // gets the angle of view.
                    value = (float)(name == "tilt" ? camera.Tilt : name == "pan" ? camera.Pan : camera.AngleOfView);
                    return true;
                case "double":
                    value = 2.0;
                    return true;
                case "SizeF":
                    // The first SizeF gets 300×300 and any later one 3×3.
                    value = index == 0 ? new SizeF(300, 300) : new SizeF(3, 3);
                    return true;
                case "Area":
                    value = new Area(0, 0, 300, 300);
                    return true;
                case "Viewpoint":
                    // At index 0 the camera's current view; later, the saved viewpoint after the
                    // nearest one, aborting when none are saved.
                    value = index == 0 ? CurrentViewpoint(camera) : NextViewpoint();
                    return value != null;
                case "RoomElement":
                    // Prefers the current room object, then mural, then aperture; with none
                    // selected the call aborts.
                    value = (object)Get.CurRoomObject ?? (object)Get.CurMural ?? Get.CurAperture;
                    return value != null;
                case "GroupObject":
                    // Accepted even when null.
                    value = Get.GetCurrentGroupObject();
                    return true;
                case "Image":
                    // Renders the current 3D view at view size through another operation; a null
                    // bitmap aborts.
                    value = Get.OperationManager.Execute("View3D::Bitmap GenerateBitmapFromActual3DView(int width, int height)", viewSize.Width, viewSize.Height);
                    return value != null;
                case "Point3D":
                    value = camera.Location;
                    return true;
                case "Vector3D":
                    value = camera.Forward;
                    return true;
                case "Sky":
                    value = Get.Document.Sky;
                    return true;
                case "Control":
                case "Form":
                    value = owner;
                    return true;
                default:
                    // Unknown types are accepted with a null value instead of aborting.
                    return true;
            }
        }

        private static string AskFileName(string key, Form owner)
        {
            // Filter and dialog kind come from words in the key: keys containing "Import" open an
            // existing file, and all others ask where to save.
            string filter = key.Contains("VRML") ? "VRML files (*.wrl;*.wrz)|*.wrl;*.wrz"
                : key.Contains("DXF") ? "DXF files (*.dxf)|*.dxf"
                : "All files (*.*)|*.*";
            using (FileDialog dialog = key.Contains("Import") ? (FileDialog)new OpenFileDialog() : new SaveFileDialog())
            {
                dialog.Filter = filter;
                return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        private static Viewpoint CurrentViewpoint(Camera camera)
        {
            // Unnamed viewpoint that Assign fills from the camera.
            var viewpoint = new Viewpoint(string.Empty);
            viewpoint.Assign(camera);
            return viewpoint;
        }

        private static Viewpoint NextViewpoint()
        {
            List<Viewpoint> viewpoints = Get.Document.Viewpoints;
            if (viewpoints.Count == 0)
            {
                return null;
            }
            int nearest = 0;
            // Strict less-than keeps the lower index when distances tie.
            for (int i = 1; i < viewpoints.Count; i++)
            {
                if (viewpoints[i].Location.Distance(Get.Camera.Location) < viewpoints[nearest].Location.Distance(Get.Camera.Location))
                {
                    nearest = i;
                }
            }
            // Returns the viewpoint after the nearest one, wrapping around: with 3 saved and the
            // nearest at 2, index 0 comes back, and with 1 saved it is returned itself.
            return viewpoints[(nearest + 1) % viewpoints.Count];
        }
    }
}
