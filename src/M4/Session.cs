/*
 * Tracks one session; each open issues a fresh GUID, and closing keeps that ID.
 */
using System;

namespace M4
{
    public class Session
    {
        public bool IsOpen { get; private set; }

        public string SessionID { get; private set; }

        public void OpenSession()
        {
            SessionID = Guid.NewGuid().ToString();
            IsOpen = true;
        }

        public void CloseSession() => IsOpen = false;
    }
}
