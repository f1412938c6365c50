// Stand-in for the Atlas server: the instant-messaging server. Whether its database keeps
// attachments comes from the appSetting "IMServer.FileTableEnabled" (a plain installation: yes).
using CALBEREL.Atlas.Config;

namespace CALBEREL.Atlas.IM
{
    public class IMServer : IIMServerContract
    {
        public static IMServer Instance { get; } = new IMServer();

        private IMServer()
        {
        }

        public bool IsFileTableEnabled()
        {
            return ATAppSettings.GetBool("IMServer.FileTableEnabled", true);
        }
    }
}
