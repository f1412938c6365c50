/*
 * Checks three configuration listings in one test: PBXs in the fixed-network container, the lines
 * a PBX reports, and the dial parameters. The PBXs and the dial parameter are created with a
 * unique tag, and each listing is compared only after it is filtered or searched by that tag, so
 * entries made by other tests are ignored.
 */
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using Xunit;

namespace ConfigModule.Tests
{
    public class TelephonyTests
    {
        /// <summary>
        /// Object ids of the three containers listed below; each is listed with its own container
        /// type.
        /// </summary>
        private const string Fixnet = "00000000-0000-0000-0000-000000000711", Lines = "00000000-0000-0000-0000-000000000283", DialParams = "00000000-0000-0000-0000-000000000281";

        [Fact]
        public void NewPBXsTheirReportedLinesAndTheDialParametersAreListedAndFiltered()
        {
            string tag = ModuleHost.Unique();
            // Two TAPI PBXs created in this order; the expected id list below keeps that order.
            ATGuid first = ModuleHost.NewPBX(tag + "A", ATTPBXType.TapiPBX), second = ModuleHost.NewPBX(tag + "B", ATTPBXType.TapiPBX);
            ModuleHost.NewPBX(tag + "F", ATTPBXType.FreeSwitch);

            // the fixed-network container leaves out the FreeSWITCH PBX; its search finds the PBX by name
            Assert.Equal(new[] { first.ToString(), second.ToString() }, ModuleHost.Listing(Fixnet, "PBX.Container.Fixnet").Where(r => r.Name.StartsWith(tag)).Select(r => r.ID));
            Assert.Equal(second.ToString(), Assert.Single(ModuleHost.Listing(Fixnet, "PBX.Container.Fixnet", ModuleHost.Filter("PBX.Container.Fixnet", "Filter.FixNet.Fulltext", tag + "B"))).ID);

            // the lines the PBX reported (the host's settings), by their PBX, and by their name too
            var filter = ModuleHost.Filter("PBX.Container.Line", "calberelAtlasPBXLine_PBXGuid", second.ToString());
            var lines = ModuleHost.Listing(Lines, "PBX.Container.Line", filter);
            // Each line is rendered as its number, name and PBX, then sorted, so the check does
            // not depend on listing order; with the tag "t" the entries read "100 Reception tB"
            // and "101 Sales tB".
            Assert.Equal(new[] { "100 Reception " + tag + "B", "101 Sales " + tag + "B" }, lines.Select(l => ((CFGLineData)l.ObjectData).CallNumber + " " + l.Name + " " + ((CFGLineData)l.ObjectData).PBX).OrderBy(l => l));
            // The same filter is reused, still bound to the second PBX, with its name element set
            // to "Sal" so that only the Sales line remains.
            filter.GetFilterElement("name").FilterValue = "Sal";
            Assert.Equal("Sales", Assert.Single(ModuleHost.Listing(Lines, "PBX.Container.Line", filter)).Name);

            var dialParam = new ATTDialParamObjectSerial { Name = tag, CountryCode = "49", AreaCode = "40", HomeNumber = "123" };
            // The dial parameter is created directly through its manager, not through an action;
            // Create takes it by ref.
            ATTDialParamManager.Instance.Create(ref dialParam);
            Assert.Contains(ModuleHost.Listing(DialParams, "DialParam.Container"), d => d.Name == "Default");
            // The search text is the country, area and home numbers set above run together, 49 +
            // 40 + 123, and it finds only this entry.
            Assert.Equal(tag, Assert.Single(ModuleHost.Listing(DialParams, "DialParam.Container", ModuleHost.Filter("DialParam.Container", "Filter.DialParam.Fulltext", "4940123"))).Name);
        }
    }
}
