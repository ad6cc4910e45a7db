using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Common
{
    /// <summary>An item of the data model tree: it knows its parent and can be hidden.</summary>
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

        /// <summary>The direct children of this item (none by default).</summary>
        public virtual IEnumerable<AbstractChild> GetChildren()
        {
            yield break;
        }

        /// <summary>This item and all items below it.</summary>
        public List<AbstractChild> GetAllItemsInTree()
        {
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
