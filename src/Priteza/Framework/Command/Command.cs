/*
 * Base for undoable actions: Invoke runs Execute, which performs the change and returns a command
 * that reverses it, and then optionally flushes ChangeManager. Select is the shared selection step
 * used by selection commands, and ActionCommand wraps delegates so that an undo can itself be
 * undone.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.Command
{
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

        public void Invoke(bool update)
        {
            InvokeWithUndo(update);
        }

        public Command InvokeWithUndo(bool update)
        {
            // A null from Execute becomes a no-op command, so callers of InvokeWithUndo always get
            // something to invoke.
            Command undo = Execute() ?? new ActionCommand(Name, () => { });
            if (update)
            {
                ChangeManager.PerformUpdate();
            }
            return undo;
        }

        protected abstract Command Execute();

        protected Command Select<T>(ElementCollection<T> collection, T item, bool multiselection, Room room = null) where T : class
        {
            // Selection, current item and current room are captured before any change so the
            // returned command can restore them.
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
            // With multiselection, toggling the item off makes the last remaining selection
            // current, or null; otherwise the item becomes current. For example, with A and B
            // selected, toggling B gives current A.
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
                // The reverse command swaps the two actions, so invoking it undoes and its own
                // result redoes; with no undo action, nothing is returned.
                return m_undo == null ? null : new ActionCommand(Name, m_undo, m_do);
            }
        }
    }
}
