// Stand-in for the Atlas server: the settings of the UM module's ISDN gateway.
namespace CALBEREL.Atlas.UMS
{
    public interface IUMSISDNGatewayManager
    {
        /// <summary>A copy of the stored settings.</summary>
        UMSISDNGatewaySerial Query();

        /// <summary>Stores the settings; a_xml gets them as the gateway's XML configuration.</summary>
        void Modify(UMSISDNGatewaySerial a_settings, ref string a_xml);
    }
}
