namespace PritezaMath.Interface
{
    /// <summary>Gives the namespace that EditorTools/LightObjectTool.cs imports a body; no file uses a type of it.</summary>
    internal static class NamespaceHolder
    {
    }
}
