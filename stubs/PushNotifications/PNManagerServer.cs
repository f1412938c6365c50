// Stand-in for the Atlas server: the push-notification manager. No client is connected to the
// stand-in; it keeps the notifications it would have pushed.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.PushNotifications.Client.Wcf.Contracts;

namespace CALBEREL.Atlas.PushNotifications
{
    public class PNManagerServer : IPNManagerServerContract
    {
        private readonly List<string> m_sent = new List<string>();

        public static PNManagerServer Instance { get; } = new PNManagerServer();

        private PNManagerServer()
        {
        }

        public void UpdateLogLevel()
        {
            lock (m_sent)
            {
                m_sent.Add(string.Format("{0:O} UpdateLogLevel", DateTime.Now));
            }
        }
    }
}
