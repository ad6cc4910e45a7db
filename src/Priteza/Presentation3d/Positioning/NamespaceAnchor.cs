namespace Priteza.Presentation3d.Positioning
{
    /// <summary>Keeps this namespace, which the program's files name in their usings, in existence; it holds no types yet.</summary>
    internal static class NamespaceAnchor
    {
    }
}
