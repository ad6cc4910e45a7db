namespace Priteza3D.ViewV2.Dialogs
{
    /// <summary>Keeps this namespace, which the program's files name in their usings, in existence; it holds no types yet.</summary>
    internal static class NamespaceAnchor
    {
    }
}
