// Stand-in for the Atlas server: the PBX configurations of the telephony configuration, read
// from a PBX object (the FreeSWITCH gateway with its conference settings, and the settings by
// which the server reaches a PBX of each kind).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CALBEREL.Atlas.Telephony.Config
{
    public static class ATTConfigPBX
    {
        /// <summary>A FreeSWITCH gateway, attached to its PBX object until Detach.</summary>
        public class FreeSwitchGateway
        {
            private ATTPBXObjectSerial m_pbx;

            public FreeSwitchGateway(ATTPBXObjectSerial a_pbx)
            {
                if (a_pbx == null || a_pbx.PBXType != ATTPBXType.FreeSwitch)
                {
                    throw new ArgumentException("The PBX is not a FreeSWITCH gateway.", nameof(a_pbx));
                }

                m_pbx = a_pbx;
            }

            public ATGuid Guid => Pbx.Guid;

            public string Name => Pbx.Name;

            public bool IsConferencePermitted => Pbx.Enabled && Pbx.ConferencePermitted;

            /// <summary>The conference dial-in numbers, one for each language.</summary>
            public List<DialInEntry> ConferenceDialInEntries
            {
                get { return Pbx.ConferenceDialInNumbers.Select(n => new DialInEntry(CultureInfo.GetCultureInfo(n.Key), n.Value)).ToList(); }
            }

            /// <summary>Lets go of the PBX object.</summary>
            public void Detach()
            {
                m_pbx = null;
            }

            private ATTPBXObjectSerial Pbx
            {
                get
                {
                    if (m_pbx == null)
                    {
                        throw new ObjectDisposedException(nameof(FreeSwitchGateway));
                    }

                    return m_pbx;
                }
            }

            /// <summary>A conference dial-in number in a language.</summary>
            public class DialInEntry
            {
                public DialInEntry(CultureInfo a_language, string a_number)
                {
                    Language = a_language;
                    Number = a_number;
                }

                public CultureInfo Language { get; private set; }

                public string Number { get; private set; }

                /// <summary>The number as people read it: the digits in groups.</summary>
                public string Pretty
                {
                    get
                    {
                        string number = Number ?? string.Empty;
                        string prefix = number.StartsWith("+", StringComparison.Ordinal) ? "+" : string.Empty;
                        string digits = new string(number.Where(char.IsDigit).ToArray());
                        var groups = new List<string>();
                        for (int i = 0; i < digits.Length; i += 4)
                        {
                            groups.Add(digits.Substring(i, Math.Min(4, digits.Length - i)));
                        }

                        return prefix + string.Join(" ", groups);
                    }
                }
            }
        }

        /// <summary>A Mobile Control (MXP) PBX, attached to its PBX object until Detach.</summary>
        public class MXP
        {
            private ATTPBXObjectSerial m_pbx;

            public MXP(ATTPBXObjectSerial a_pbx)
            {
                if (a_pbx == null || a_pbx.PBXType != ATTPBXType.InterOpMXP)
                {
                    throw new ArgumentException("The PBX is not a Mobile Control PBX.", nameof(a_pbx));
                }

                m_pbx = a_pbx;
            }

            public ATGuid Guid => Pbx.Guid;

            public string Name => Pbx.Name;

            /// <summary>The days a certificate of the PBX is valid.</summary>
            public int CertExpirationDays => Pbx.CertExpirationDays;

            /// <summary>Lets go of the PBX object.</summary>
            public void Detach()
            {
                m_pbx = null;
            }

            private ATTPBXObjectSerial Pbx
            {
                get
                {
                    if (m_pbx == null)
                    {
                        throw new ObjectDisposedException(nameof(MXP));
                    }

                    return m_pbx;
                }
            }
        }

        /// <summary>
        /// The configuration of a PBX of one kind, attached to its PBX object until Detach: its values
        /// live in the PBX object's VarConfig (host and port in the object itself).
        /// </summary>
        public abstract class AttachedConfig
        {
            private ATTPBXObjectSerial m_pbx;

            protected AttachedConfig(ATTPBXObjectSerial a_pbx)
            {
                m_pbx = a_pbx ?? throw new ArgumentNullException(nameof(a_pbx));
            }

            /// <summary>Lets go of the PBX object.</summary>
            public void Detach()
            {
                m_pbx = null;
            }

            protected ATTPBXObjectSerial Pbx
            {
                get
                {
                    if (m_pbx == null)
                    {
                        throw new ObjectDisposedException(GetType().Name);
                    }

                    return m_pbx;
                }
            }

            protected string GetValue(string a_name)
            {
                string value;
                return Pbx.VarConfig.TryGetValue(a_name, out value) ? value : null;
            }

            protected void SetValue(string a_name, string a_value)
            {
                Pbx.VarConfig[a_name] = a_value;
            }
        }

        /// <summary>A PBX reached as Avaya by DMCC.</summary>
        public class AvayaDMCC : AttachedConfig
        {
            public AvayaDMCC(ATTPBXObjectSerial a_pbx)
                : base(a_pbx)
            {
            }

            public string HostIPAddress { get { return Pbx.HostIPAddress; } set { Pbx.HostIPAddress = value; } }

            public int Port { get { return Pbx.Port; } set { Pbx.Port = value; } }

            public string AvayaUser { get { return GetValue("AvayaUser"); } set { SetValue("AvayaUser", value); } }

            public string AvayaPwd { get { return GetValue("AvayaPwd"); } set { SetValue("AvayaPwd", value); } }

            public string AvayaSwitchName { get { return GetValue("AvayaSwitchName"); } set { SetValue("AvayaSwitchName", value); } }
        }

        /// <summary>A PBX reached as BroadWorks by DLAN.</summary>
        public class BroadsoftDLAN : AttachedConfig
        {
            public BroadsoftDLAN(ATTPBXObjectSerial a_pbx)
                : base(a_pbx)
            {
            }

            public string User { get { return GetValue("User"); } set { SetValue("User", value); } }

            public string Pwd { get { return GetValue("Pwd"); } set { SetValue("Pwd", value); } }
        }

        /// <summary>A PBX reached as Cisco by SIP and AXL.</summary>
        public class Cisco : AttachedConfig
        {
            public Cisco(ATTPBXObjectSerial a_pbx)
                : base(a_pbx)
            {
            }

            public string AXLHost { get { return GetValue("AXLHost"); } set { SetValue("AXLHost", value); } }

            public string AXLUser { get { return GetValue("AXLUser"); } set { SetValue("AXLUser", value); } }

            public string AXLPwd { get { return GetValue("AXLPwd"); } set { SetValue("AXLPwd", value); } }

            public bool AXLSSL { get { return GetValue("AXLSSL") == bool.TrueString; } set { SetValue("AXLSSL", value.ToString()); } }

            public string SIPLocalHost { get { return GetValue("SIPLocalHost"); } set { SetValue("SIPLocalHost", value); } }

            public string SIPLocalPort { get { return GetValue("SIPLocalPort"); } set { SetValue("SIPLocalPort", value); } }

            public string SIPProxyHost { get { return GetValue("SIPProxyHost"); } set { SetValue("SIPProxyHost", value); } }

            public string SIPProxyPort { get { return GetValue("SIPProxyPort"); } set { SetValue("SIPProxyPort", value); } }
        }

        /// <summary>A PBX reached as host, port, user and password.</summary>
        public class DefaultUserPwd : AttachedConfig
        {
            public DefaultUserPwd(ATTPBXObjectSerial a_pbx)
                : base(a_pbx)
            {
            }

            public string HostIPAddress { get { return Pbx.HostIPAddress; } set { Pbx.HostIPAddress = value; } }

            public int Port { get { return Pbx.Port; } set { Pbx.Port = value; } }

            public string User { get { return GetValue("User"); } set { SetValue("User", value); } }

            public string Pwd { get { return GetValue("Pwd"); } set { SetValue("Pwd", value); } }
        }

        /// <summary>A PBX reached as Teles C5 by SIP.</summary>
        public class TelesC5 : AttachedConfig
        {
            public TelesC5(ATTPBXObjectSerial a_pbx)
                : base(a_pbx)
            {
            }

            public string SIPAuthenticateUser { get { return GetValue("SIPAuthenticateUser"); } set { SetValue("SIPAuthenticateUser", value); } }

            public string SIPAuthenticatePwd { get { return GetValue("SIPAuthenticatePwd"); } set { SetValue("SIPAuthenticatePwd", value); } }

            public string SIPLocalHost { get { return GetValue("SIPLocalHost"); } set { SetValue("SIPLocalHost", value); } }

            public string SIPLocalPort { get { return GetValue("SIPLocalPort"); } set { SetValue("SIPLocalPort", value); } }

            public string SIPProxyHost { get { return GetValue("SIPProxyHost"); } set { SetValue("SIPProxyHost", value); } }

            public string SIPProxyPort { get { return GetValue("SIPProxyPort"); } set { SetValue("SIPProxyPort", value); } }

            public bool SIPProxySecure { get { return GetValue("SIPProxySecure") == bool.TrueString; } set { SetValue("SIPProxySecure", value.ToString()); } }
        }
    }
}
