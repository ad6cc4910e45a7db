/*
 * Connector attached to a Socket. Its parent is the socket's owner, and its frame copies the
 * socket's origin and axes. Like FaceConnector, it can detach the socket with a queued restore
 * action, or copy the socket from another SocketConnector. A non-socket original copies as null.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.Connectors
{
    [Serializable]
    public class SocketConnector : AbstractConnector
    {
        public SocketConnector(Socket socket)
        {
            Socket = socket;
            Parent = socket.Owner;
            SetFrame(socket.Origin, socket.OrtX, socket.OrtY, socket.OrtZ);
        }

        public Socket Socket { get; private set; }

        protected internal override void DetachSupport(List<Action> restore)
        {
            base.DetachSupport(restore);
            Socket saved = Socket;
            Socket = null;
            restore.Add(() => Socket = saved);
        }

        protected internal override void CopySupportFrom(AbstractConnector original)
        {
            base.CopySupportFrom(original);
            Socket = (original as SocketConnector)?.Socket;
        }
    }
}
