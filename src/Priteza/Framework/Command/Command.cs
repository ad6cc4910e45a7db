using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.Command
{
    /// <summary>
    /// A change of the document. <see cref="Execute"/> makes the change and returns the command that reverts it;
    /// <see cref="InvokeWithUndo"/> hands that command to the caller (to undo a preview, or to keep it).
    /// </summary>
    public abstract class Command
    {
        protected Command(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public void Invoke()
        {
            Invoke(true);
        }

        /// <param name="update">Bring the views up to date afterwards.</param>
        public void Invoke(bool update)
        {
            InvokeWithUndo(update);
        }

        /// <summary>Makes the change and returns the command that reverts it.</summary>
        public Command InvokeWithUndo(bool update)
        {
            Command undo = Execute() ?? new ActionCommand(Name, () => { });
            if (update)
            {
                ChangeManager.PerformUpdate();
            }
            return undo;
        }

        protected abstract Command Execute();

        /// <summary>
        /// Makes <paramref name="item"/> the current item of <paramref name="collection"/> (its room the current
        /// room); with <paramref name="multiselection"/> it is added to (or, if there, taken from) the selection,
        /// else it becomes the only selected item. Returns the command that restores the old state.
        /// </summary>
        protected Command Select<T>(ElementCollection<T> collection, T item, bool multiselection, Room room = null) where T : class
        {
            T oldCurrent = collection.Current;
            List<T> oldSelected = new List<T>(collection.Selected);
            Room oldRoom = Get.CurLevel?.CurrentRoom;
            if (room != null && Get.CurLevel != null && Get.CurLevel.Rooms.Contains(room))
            {
                Get.CurLevel.CurrentRoom = room;
            }
            if (!multiselection)
            {
                collection.Selected.Clear();
                collection.Selected.Add(item);
            }
            else if (!collection.Selected.Remove(item))
            {
                collection.Selected.Add(item);
            }
            collection.Current = multiselection && !collection.Selected.Contains(item) ? (collection.Selected.Count > 0 ? collection.Selected[collection.Selected.Count - 1] : null) : item;
            ChangeManager.Invalidate(this, item, ChangeAspect.Gui);
            return new ActionCommand(Name, () =>
            {
                collection.Selected.Clear();
                collection.Selected.AddRange(oldSelected);
                collection.Current = oldCurrent;
                if (room != null && oldRoom != null)
                {
                    Get.CurLevel.CurrentRoom = oldRoom;
                }
            });
        }

        /// <summary>A command made of an action and the action that reverts it.</summary>
        public sealed class ActionCommand : Command
        {
            private readonly Action m_do;
            private readonly Action m_undo;

            public ActionCommand(string name, Action action, Action undo = null) : base(name)
            {
                m_do = action;
                m_undo = undo;
            }

            protected override Command Execute()
            {
                m_do();
                return m_undo == null ? null : new ActionCommand(Name, m_undo, m_do);
            }
        }
    }
}
