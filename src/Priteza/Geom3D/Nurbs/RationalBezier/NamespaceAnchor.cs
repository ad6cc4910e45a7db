namespace Priteza.Geom3D.Nurbs.RationalBezier
{
    internal static class NamespaceAnchor
    {
    }
}
