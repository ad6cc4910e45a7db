/*
 * A generic scene-description node: a type name, an optional name, and named fields in the order
 * they were first set, each holding any value. Typed getters read those fields and fall back to a
 * default when a field is missing or has another type. Write prints the node and then, through
 * WriteValue, every field value, going down into child nodes. One `written` set is passed through
 * the whole output. A named node that has already been printed comes out as "USE name" rather than
 * being printed again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PritezaMath;
using Vrml.Writing;

namespace Priteza.View3D.VRML.Library.Nodes
{
    public class Node
    {
        /// <summary>
        /// The fields are a list rather than a dictionary, so Write prints them in the order they
        /// were first set. Replacing a value keeps the field in its old position.
        /// </summary>
        private readonly List<KeyValuePair<string, object>> m_fields = new List<KeyValuePair<string, object>>();

        public Node(string typeName)
        {
            TypeName = typeName;
        }

        public string TypeName { get; private set; }

        public string Name { get; set; }

        public object this[string field]
        {
            get
            {
                int i = m_fields.FindIndex(f => f.Key == field);
                // A missing field and a field holding null both return null.
                return i < 0 ? null : m_fields[i].Value;
            }
            set
            {
                // An existing key is replaced where it stands and a new key is appended. Setting
                // null stores null instead of removing the field, so Has stays true and Write
                // prints NULL.
                int i = m_fields.FindIndex(f => f.Key == field);
                if (i < 0)
                    m_fields.Add(new KeyValuePair<string, object>(field, value));
                else
                    m_fields[i] = new KeyValuePair<string, object>(field, value);
            }
        }

        /// <summary>
        /// Returns the node itself so calls chain, e.g. new Node("Shape").Set("appearance",
        /// a).Set("geometry", g).
        /// </summary>
        public Node Set(string field, object value)
        {
            this[field] = value;
            return this;
        }

        public bool Has(string field)
        {
            return m_fields.Exists(f => f.Key == field);
        }

        public double[] GetNumbers(string field, params double[] defaults)
        {
            var numbers = this[field] as List<double>;
            // Only a non-empty List<double> counts; an empty list, a double[] or a missing field
            // yields the defaults. With no defaults passed, params gives an empty array.
            return numbers != null && numbers.Count > 0 ? numbers.ToArray() : defaults;
        }

        public bool GetBool(string field, bool defaultValue)
        {
            object value = this[field];
            return value is bool ? (bool)value : defaultValue;
        }

        public string[] GetStrings(string field)
        {
            var strings = this[field] as List<string>;
            // A missing or non-List<string> field gives an empty array, never null.
            return strings != null ? strings.ToArray() : new string[0];
        }

        public Node GetNode(string field)
        {
            // Takes a single Node field, or else the first node of a List<Node> field; null when
            // there is neither.
            return this[field] as Node ?? GetNodes(field).FirstOrDefault();
        }

        public List<Node> GetNodes(string field)
        {
            object value = this[field];
            var node = value as Node;
            if (node != null)
                return new List<Node> { node };
            // A single node is wrapped in a new list, but a stored List<Node> is returned as the
            // same list object, so adding to it changes the node.
            return value as List<Node> ?? new List<Node>();
        }

        /// <summary>
        /// Unnamed nodes are added to `written` but never match the USE test, so they are printed
        /// in full every time they occur.
        /// </summary>
        public void Write(ValueWriter writer, HashSet<Node> written)
        {
            if (Name != null && written.Contains(this))
            {
                writer.Write("USE " + Name);
                return;
            }
            written.Add(this);
            // e.g. Name "Door" and TypeName "Transform" give "DEF Door Transform {"; with no Name
            // only "Transform {".
            writer.WriteLine((Name != null ? "DEF " + Name + " " : "") + TypeName + " {");
            foreach (KeyValuePair<string, object> field in m_fields)
            {
                writer.Write(field.Key + " ");
                WriteValue(writer, field.Value, written);
                writer.WriteLine();
            }
            writer.Write("}");
        }

        /// <summary>
        /// The order of the type tests matters: string and double[] come before IEnumerable,
        /// because both are enumerable. A double[] is printed on one line as space-separated
        /// numbers without brackets, each one narrowed to float before formatting.
        /// </summary>
        private static void WriteValue(ValueWriter writer, object value, HashSet<Node> written)
        {
            if (value == null)
                writer.Write("NULL");
            else if (value is Node)
                ((Node)value).Write(writer, written);
            else if (value is string)
                writer.Write("\"" + ((string)value).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
            else if (value is bool)
                writer.Write((bool)value);
            else if (value is int)
                writer.Write((int)value);
            else if (value is double || value is float)
                writer.Write(System.Convert.ToDouble(value));
            else if (value is Float3)
                writer.WriteVector3((Float3)value);
            else if (value is Float2)
                writer.WriteVector2((Float2)value);
            else if (value is Color)
                writer.WriteColor((Color)value);
            else if (value is double[])
                writer.Write(string.Join(" ", ((double[])value).Select(n => App.Materials.GeometryHelper.FloatToInvariantString((float)n))));
            else if (value is IEnumerable)
            {
                // Lists: one item a line, index lists one face (up to -1) a line.
                writer.WriteLine("[");
                // After each int other than -1 the line stays open and a space follows; -1 or any
                // non-int item ends the line. [0,1,2,-1,3,4,5,-1] prints "0 1 2 -1" and "3 4 5 -1"
                // on two lines.
                bool lineOpen = false;
                foreach (object item in (IEnumerable)value)
                {
                    WriteValue(writer, item, written);
                    lineOpen = item is int && (int)item != -1;
                    if (lineOpen)
                        writer.Write(" ");
                    else
                        writer.WriteLine();
                }
                // If a list ends on an int other than -1, the open line is closed here before "]".
                if (lineOpen)
                    writer.WriteLine();
                writer.Write("]");
            }
            else
                writer.Write(value.ToString());
        }
    }
}
