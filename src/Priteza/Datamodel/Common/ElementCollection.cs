/*
 * A collection of model elements that also tracks a current element and a selection list. It
 * raises CollectionChanged after every insert, replace, remove or clear, and CurrentChanged
 * whenever Current takes a different value. Connector handlers observe Current as well: they
 * receive the Connector of the current item when it is a RoomElement, otherwise null. Replacing or
 * removing an item drops it from the selection and clears Current, unless another copy stays in
 * the collection. Neither kind of handler is serialized.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;

namespace Priteza.Datamodel.Common
{
    [Serializable]
    public class ElementCollection<T> : Collection<T>
    {
        private T current;

        [NonSerialized]
        private List<Action<AbstractConnector>> connectorHandlers;

        [field: NonSerialized]
        public event EventHandler CurrentChanged;

        [field: NonSerialized]
        public event EventHandler CollectionChanged;

        public ElementCollection()
        {
            Selected = new List<T>();
        }

        public List<T> Selected { get; private set; }

        public T Current
        {
            get { return current; }
            set
            {
                // Setting the same value again raises nothing.
                if (EqualityComparer<T>.Default.Equals(current, value))
                {
                    return;
                }
                current = value;
                OnCurrentChanged();
            }
        }

        public List<T> GetAsCollection()
        {
            // A snapshot copy; later changes to the collection don't reach it.
            return new List<T>(this);
        }

        public void SubscribeOnCurrentChange(EventHandler handler)
        {
            CurrentChanged += handler;
        }

        public void IgnoreOnCurrentChange(EventHandler handler)
        {
            CurrentChanged -= handler;
        }

        public void SubscribeOnCurrentChange(Action<AbstractConnector> handler)
        {
            if (connectorHandlers == null)
            {
                connectorHandlers = new List<Action<AbstractConnector>>();
            }
            connectorHandlers.Add(handler);
        }

        public void IgnoreOnCurrentChange(Action<AbstractConnector> handler)
        {
            connectorHandlers?.Remove(handler);
        }

        public static explicit operator List<T>(ElementCollection<T> collection)
        {
            // A null collection converts to null; otherwise the result is a new list copy.
            return collection == null ? null : new List<T>(collection);
        }

        protected virtual void OnCurrentChanged()
        {
            // CurrentChanged fires before the connector handlers run.
            CurrentChanged?.Invoke(this, EventArgs.Empty);
            if (connectorHandlers != null)
            {
                AbstractConnector connector = (current as RoomElement)?.Connector;
                // Iterates a copy, so a handler may subscribe or unsubscribe during the call.
                foreach (Action<AbstractConnector> handler in connectorHandlers.ToArray())
                {
                    handler(connector);
                }
            }
        }

        protected virtual void OnCollectionChanged()
        {
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            OnCollectionChanged();
        }

        protected override void SetItem(int index, T item)
        {
            T old = this[index];
            base.SetItem(index, item);
            // Forget runs after the base change, so its Contains check no longer sees the replaced
            // slot.
            Forget(old);
            OnCollectionChanged();
        }

        protected override void RemoveItem(int index)
        {
            T old = this[index];
            base.RemoveItem(index);
            Forget(old);
            OnCollectionChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            // Selection and Current are reset before CollectionChanged; resetting Current raises
            // CurrentChanged if it was not already the default.
            Selected.Clear();
            Current = default(T);
            OnCollectionChanged();
        }

        private void Forget(T item)
        {
            // An item still present at another index, such as a duplicate, keeps its selection and
            // current status.
            if (Contains(item))
            {
                return;
            }
            Selected.Remove(item);
            if (EqualityComparer<T>.Default.Equals(current, item))
            {
                Current = default(T);
            }
        }
    }
}
