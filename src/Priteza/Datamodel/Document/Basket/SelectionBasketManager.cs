/*
 * One process-wide instance, created eagerly by the static initializer, keeps the list of all
 * selection baskets and the active one. ActiveBasket is a plain property and isn't checked against
 * AllBaskets.
 */
using System.Collections.Generic;

namespace Priteza.Datamodel.Document.Basket
{
    public class SelectionBasketManager
    {
        private static readonly SelectionBasketManager instance = new SelectionBasketManager();

        private SelectionBasketManager()
        {
            AllBaskets = new List<SelectionBasketItems>();
        }

        public static SelectionBasketManager Instance
        {
            get { return instance; }
        }

        public List<SelectionBasketItems> AllBaskets { get; private set; }

        public SelectionBasketItems ActiveBasket { get; set; }
    }
}
