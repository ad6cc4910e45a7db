/*
 * Base for tree nodes with a parent link, an overridable visibility flag that starts true, and
 * overridable child enumeration that is empty unless a subclass yields children.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Common
{
    [Serializable]
    public abstract class AbstractChild
    {
        private bool visible = true;

        public AbstractChild Parent { get; set; }

        public virtual bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public virtual IEnumerable<AbstractChild> GetChildren()
        {
            yield break;
        }

        public List<AbstractChild> GetAllItemsInTree()
        {
            // Walks the tree breadth-first, using the growing result list as its queue and
            // starting with this node. Null children and nodes already listed are skipped, so
            // shared nodes appear once and cycles end; each Contains check scans the whole list.
            List<AbstractChild> result = new List<AbstractChild> { this };
            for (int i = 0; i < result.Count; i++)
            {
                foreach (AbstractChild child in result[i].GetChildren())
                {
                    if (child != null && !result.Contains(child))
                    {
                        result.Add(child);
                    }
                }
            }
            return result;
        }
    }
}
