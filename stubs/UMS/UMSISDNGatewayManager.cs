// Stand-in for the Atlas server: the settings of the UM module's ISDN gateway, kept in memory.
using System;
using System.IO;
using System.Xml.Serialization;

namespace CALBEREL.Atlas.UMS
{
    public class UMSISDNGatewayManager : IUMSISDNGatewayManager
    {
        private readonly object m_lock = new object();
        private UMSISDNGatewaySerial m_settings = new UMSISDNGatewaySerial();

        public static UMSISDNGatewayManager Instance { get; } = new UMSISDNGatewayManager();

        private UMSISDNGatewayManager()
        {
        }

        public UMSISDNGatewaySerial Query()
        {
            lock (m_lock)
            {
                return m_settings.Clone();
            }
        }

        public void Modify(UMSISDNGatewaySerial a_settings, ref string a_xml)
        {
            if (a_settings == null)
            {
                throw new ArgumentNullException("a_settings");
            }

            UMSISDNGatewaySerial settings = a_settings.Clone();
            lock (m_lock)
            {
                m_settings = settings;
            }

            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(UMSISDNGatewaySerial)).Serialize(writer, settings);
                a_xml = writer.ToString();
            }
        }
    }
}
