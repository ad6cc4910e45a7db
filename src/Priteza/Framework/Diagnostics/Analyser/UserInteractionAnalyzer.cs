/*
 * In-memory log of accepted tool actions, one string per call.
 */
using System.Collections.Generic;

namespace Priteza.Framework.Diagnostics.Analyser
{
    public class UserInteractionAnalyzer
    {
        public static UserInteractionAnalyzer Instance { get; } = new UserInteractionAnalyzer();

        public List<string> Records { get; } = new List<string>();

        public void RecordTool3DAccept(object tool, string note)
        {
            // Each entry is the tool's type name, or "?" for null, plus ": note" when a note is
            // given.
            Records.Add((tool == null ? "?" : tool.GetType().Name) + (string.IsNullOrEmpty(note) ? string.Empty : ": " + note));
        }
    }
}
