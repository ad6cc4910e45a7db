namespace Vrml.Writing
{
    internal partial class TrackingWriter
    {
        private void WriteIndentation(string str)
        {
            int opened = 0;
            int closed = 0;
            foreach (char c in str)
            {
                if (c == '{' || c == '[')
                {
                    opened++;
                }
                else if (c == '}' || c == ']')
                {
                    closed++;
                }
            }
            if (LastWasNewLine)
            {
                string trimmed = str.TrimStart();
                int level = OpenCount - (trimmed.StartsWith("}") || trimmed.StartsWith("]") ? 1 : 0);
                base.Write(new string('\t', System.Math.Max(0, level)));
            }
            OpenCount = System.Math.Max(0, OpenCount + opened - closed);
        }
    }
}
