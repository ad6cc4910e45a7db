/*
 * Carries the sender, the invalidated object and the change aspect that ChangeManager passes with
 * ObjectInvalidated; all three are read-only after construction.
 */
using System;

namespace Priteza.Framework.ModuleCommunications
{
    public class ObjectInvalidatedEventArgs : EventArgs
    {
        public ObjectInvalidatedEventArgs(object sender, object invalidatedObject, ChangeAspect aspect)
        {
            Sender = sender;
            InvalidatedObject = invalidatedObject;
            Aspect = aspect;
        }

        public object Sender { get; }

        public object InvalidatedObject { get; }

        public ChangeAspect Aspect { get; }
    }
}
