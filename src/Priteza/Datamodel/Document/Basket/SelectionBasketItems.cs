/*
 * A named list of picked objects. Add skips null and any item already in the list by Equals, so
 * each object appears once.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Document.Basket
{
    [Serializable]
    public class SelectionBasketItems
    {
        public SelectionBasketItems(string name)
        {
            Name = name;
            Items = new List<object>();
        }

        public string Name { get; set; }

        public List<object> Items { get; private set; }

        public void Add(object item)
        {
            if (item != null && !Items.Contains(item))
            {
                Items.Add(item);
            }
        }
    }
}
