// Stand-in for the Atlas server: a virtual directory's warning that it lacks a licence.
using System;
using CALBEREL.Atlas.Resource;

namespace CALBEREL.Atlas.VDir
{
    [Serializable]
    public class VDLicenseWarning
    {
        public VDLicenseWarning(string a_name, ATResourceString a_infoText)
        {
            Name = a_name;
            InfoText = a_infoText;
        }

        public string Name { get; private set; }

        public ATResourceString InfoText { get; private set; }
    }
}
