internal sealed class FnvHasher
{
    internal static uint ComputeHash(string i)
    {
        uint j = 0;
        if (i != null)
        {
            j = 2166136261u;
            for (int k = 0; k < i.Length; k++)
            {
                j = (i[k] ^ j) * 16777619u;
            }
        }
        return j;
    }
}
