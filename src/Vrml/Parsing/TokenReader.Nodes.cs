namespace Vrml.Parsing
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using App.Import;
    using Priteza.View3D.VRML.Library.Nodes;
    using Vrml.ImportErrors;
    using VrmlParsing;
    using VrmlStrings;

    public partial class TokenReader
    {
        private static readonly Dictionary<string, string> SupportedFields = new Dictionary<string, string>
        {
            { "Transform", "children translation rotation scale scaleOrientation center bboxCenter bboxSize addChildren removeChildren" },
            { "Group", "children bboxCenter bboxSize addChildren removeChildren" },
            { "Collision", "children collide proxy bboxCenter bboxSize addChildren removeChildren collideTime" },
            { "Billboard", "children axisOfRotation bboxCenter bboxSize addChildren removeChildren" },
            { "Anchor", "children description parameter url bboxCenter bboxSize addChildren removeChildren" },
            { "Switch", "choice whichChoice" },
            { "LOD", "level center range" },
            { "Shape", "appearance geometry" },
            { "Appearance", "material texture textureTransform" },
            { "Material", "ambientIntensity diffuseColor emissiveColor shininess specularColor transparency" },
            { "ImageTexture", "url repeatS repeatT" },
            { "TextureTransform", "center rotation scale translation" },
            { "IndexedFaceSet", "coord coordIndex normal normalIndex normalPerVertex texCoord texCoordIndex ccw solid convex creaseAngle color colorIndex colorPerVertex set_colorIndex set_coordIndex set_normalIndex set_texCoordIndex" },
            { "Coordinate", "point" },
            { "Normal", "vector" },
            { "TextureCoordinate", "point" },
        };

        private const string OtherStandardNodes = " AudioClip Background Box Color ColorInterpolator Cone CoordinateInterpolator Cylinder CylinderSensor DirectionalLight ElevationGrid Extrusion Fog FontStyle IndexedLineSet Inline MovieTexture NavigationInfo NormalInterpolator OrientationInterpolator PixelTexture PlaneSensor PointLight PointSet PositionInterpolator ProximitySensor ScalarInterpolator Script Sound Sphere SphereSensor SpotLight Text TimeSensor TouchSensor Viewpoint VisibilitySensor WorldInfo ";

        public TokenReader(string path)
            : base(path)
        {
            lineNumber = 1;
            columnNumber = 1;
        }

        private string ReadToken()
        {
            if (PendingText != null)
            {
                string pending = PendingText;
                PendingText = null;
                return pending;
            }
            char c = PeekSkippingComments();
            while (c != endMarker && WhitespaceSet.Instance.IsWhitespace(c))
            {
                ReadChar(false);
                c = PeekSkippingComments();
            }
            if (c == endMarker)
                return BlankText;
            if (c == '"')
                return "\"" + ReadQuotedString() + "\"";
            if (IsBracket(c))
                return ReadChar(false).ToString();
            var text = new StringBuilder();
            while (c != endMarker && c != '"' && c != '#' && !IsBracket(c) && !WhitespaceSet.Instance.IsWhitespace(c))
            {
                text.Append(ReadChar(false));
                c = (char)Peek();
            }
            return text.ToString();
        }

        private string PeekToken()
        {
            if (PendingText == null)
                PendingText = ReadToken();
            return PendingText;
        }

        private static bool IsBracket(char c)
        {
            return c == '{' || c == '}' || c == '[' || c == ']';
        }

        private static bool IsNumber(string token)
        {
            return token.Length > 0 && (char.IsDigit(token[0]) || (token.Length > 1 && "+-.".IndexOf(token[0]) >= 0));
        }

        private void Expect(string token)
        {
            if (ReadToken() != token)
                throw new ParseFailure("\"" + token + "\" " + ResourceStrings.Expected);
        }

        private void Report(ErrorKind kind, string message)
        {
            ImportContext.CurrentErrorReporter?.Invoke(new Point(LineNumber, ColumnNumber), kind, message);
        }

        internal List<Node> ReadNodes()
        {
            var nodes = new List<Node>();
            while (PeekToken() != BlankText)
            {
                Node node = ReadNode();
                if (node != null)
                    nodes.Add(node);
            }
            return nodes;
        }

        private Node ReadNode()
        {
            string type = ReadToken();
            if (type == "ROUTE")
            {
                ReadToken();
                ReadToken();
                ReadToken();
                return null;
            }
            if (type == "PROTO" || type == "EXTERNPROTO")
            {
                Report(ErrorKind.Warning, new UnsupportedNodeException(type).Message);
                ReadToken();
                SkipBlock();
                if (type == "PROTO")
                    SkipBlock();
                else if (PeekToken() == "[")
                    SkipBlock();
                else
                    ReadToken();
                return null;
            }
            if (type == VrmlFieldNames.Use)
            {
                string name = ReadToken();
                if (!NodeTable.Instance.ContainsNode(name))
                    Report(ErrorKind.Warning, new UnknownNodeException(name).Message);
                return NodeTable.Instance[name];
            }
            if (type == VrmlFieldNames.Null)
                return null;
            string defName = null;
            if (type == VrmlFieldNames.Def)
            {
                defName = ReadToken();
                type = ReadToken();
            }
            if (PeekToken() != "{")
                throw new ParseFailure("\"{\" " + ResourceStrings.Expected);
            string fieldNames;
            if (!SupportedFields.TryGetValue(type, out fieldNames))
            {
                bool standard = OtherStandardNodes.Contains(" " + type + " ");
                Report(ErrorKind.Warning, standard ? new UnsupportedNodeException(type).Message : new UnknownNodeException(type).Message);
                SkipBlock();
                return null;
            }
            var node = new Node(type) { Name = defName };
            if (defName != null)
                NodeTable.Instance.AddNode(defName, node);
            Expect("{");
            for (string field = ReadToken(); field != "}"; field = ReadToken())
            {
                if (field == BlankText)
                    throw new ParseFailure("\"}\" " + ResourceStrings.Expected);
                if (Array.IndexOf(fieldNames.Split(' '), field) < 0)
                    Report(ErrorKind.Warning, new UnknownFieldException(field).Message);
                node[field] = ReadValue();
            }
            return node;
        }

        private object ReadValue()
        {
            bool list = PeekToken() == "[";
            if (list)
                ReadToken();
            string token = PeekToken();
            object result;
            if (IsNumber(token))
            {
                var numbers = new List<double>();
                while (IsNumber(PeekToken()))
                    numbers.Add(PeekToken().StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt64(ReadToken(), 16) : ReadDouble());
                result = numbers;
            }
            else if (token == "TRUE" || token == "FALSE")
                result = ReadBoolean();
            else if (token.StartsWith("\""))
            {
                var strings = new List<string>();
                do
                {
                    string text = ReadToken();
                    strings.Add(text.Substring(1, text.Length - 2));
                }
                while (list && PeekToken().StartsWith("\""));
                result = strings;
            }
            else if (list)
            {
                var nodes = new List<Node>();
                while (PeekToken() != "]" && PeekToken() != BlankText)
                {
                    Node node = ReadNode();
                    if (node != null)
                        nodes.Add(node);
                }
                result = nodes;
            }
            else
                result = ReadNode();
            if (list)
                Expect("]");
            return result;
        }

        private void SkipBlock()
        {
            string open = ReadToken();
            if (open != "{" && open != "[")
                throw new ParseFailure("\"{\" " + ResourceStrings.Expected);
            for (int depth = 1; depth > 0;)
            {
                string token = ReadToken();
                if (token == BlankText)
                    throw new ParseFailure("\"}\" " + ResourceStrings.Expected);
                if (token == "{" || token == "[")
                    depth++;
                else if (token == "}" || token == "]")
                    depth--;
            }
        }
    }
}
