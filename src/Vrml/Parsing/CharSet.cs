/*
 * A set of characters that uses HashSet's duplicate-free membership tests.
 */
using System.Collections.Generic;

namespace Vrml.Parsing
{
    public class CharSet : HashSet<char>
    {
    }
}
