using System.Collections.Generic;

namespace Vrml.Parsing
{
    /// <summary>A set of characters (the tokenizer's separators).</summary>
    public class CharSet : HashSet<char>
    {
    }
}
