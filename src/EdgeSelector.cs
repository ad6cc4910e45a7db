/*
 * Static helpers that change selection, visibility and surface flags on edges, groups and murals,
 * and report each change to ChangeManager. Select and SetVisible flush the update themselves.
 * DetachOppositeObjects and AssignMergeableHolesSurface only invalidate, which leaves
 * PerformUpdate to the caller.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

public static class EdgeSelector
{
    public static void Select(Edge edge, bool multiselection)
    {
        var edges = Get.CurRoom?.EdgeManager?.Edges;
        // Does nothing without an edge or when the current room has no edge collection.
        if (edge == null || edges == null)
        {
            return;
        }
        // In single selection mode the old selection is dropped first; with multiselection the
        // edge is added to what is already selected.
        if (!multiselection)
        {
            edges.Selected.Clear();
        }
        // The check keeps an edge from being listed twice in the selection.
        if (!edges.Selected.Contains(edge))
        {
            edges.Selected.Add(edge);
        }
        edges.Current = edge;
        ChangeManager.Invalidate(edge, ChangeAspect.Gui);
        ChangeManager.PerformUpdate();
    }

    public static void SetVisible(GroupObject group, bool visible)
    {
        group.Visible = visible;
        ChangeManager.Invalidate(group, ChangeAspect.Visible);
        // The children are invalidated too, so their visibility is re-evaluated along with the
        // group's.
        ChangeManager.Invalidate(null, group.Children, ChangeAspect.Visible);
        ChangeManager.PerformUpdate();
    }

    public static void DetachOppositeObjects(Mural mural, bool attach)
    {
        if (attach)
        {
            mural.RestoreOppositeConnections();
        }
        else
        {
            mural.HideOppositeConnections();
        }
        ChangeManager.Invalidate(mural, ChangeAspect.Structure);
    }

    public static void AssignMergeableHolesSurface(GroupObject group, bool mergeable)
    {
        foreach (Mural mural in group.Murals)
        {
            foreach (Surface surface in mural.AllSurfaces)
            {
                // Sets the join flag on every surface of every mural in the group, and each mural
                // is invalidated for a structural rebuild.
                surface.CanJoin = mergeable;
            }
            ChangeManager.Invalidate(mural, ChangeAspect.Structure);
        }
    }
}
