// Stand-in for the Atlas server: the lines of the PBXs, directory objects (class
// "calberelAtlasPBXLine") in the PBX line container, with their PBX and call number as properties.
using System;
using System.Collections;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Telephony.Config
{
    public class ATTPBXLineManager : IATTPBXLineManager
    {
        public const string ObjectClass = "calberelAtlasPBXLine";

        public static readonly ATGuid ContainerPBXLineGuid = new ATGuid("00000000-0000-0000-0000-000000000283");

        public static ATTPBXLineManager Instance { get; } = new ATTPBXLineManager();

        private ATTPBXLineManager()
        {
            if (!ATDirectoryServices.ObjectExists(ContainerPBXLineGuid))
            {
                ATDirectoryServices.CreateContainer(ContainerPBXLineGuid, ATDirectoryServices.ContainerRootGuid, "PBXLines");
            }
        }

        /// <summary>Writes the line that its PBX reports.</summary>
        public void Create(ATTPBXLineObjectSerial a_line)
        {
            var entry = new ATDirectoryObject(a_line.Guid, ContainerPBXLineGuid, ObjectClass) { Name = a_line.Name, Data = a_line.Clone() };
            entry.Properties.Set("calberelAtlasPBXLine_PBXGuid", a_line.PBXGuid.ToString());
            entry.Properties.Set("calberelAtlasPBXLine_LineAddressDID", a_line.LineAddress);
            ATDirectoryServices.WriteObject(entry);
        }

        public ArrayList Query(ATTPBXLineQueryParam a_queryParam, string a_query)
        {
            return QueryPBX(ATGuid.EmptyGuid(), a_queryParam, a_query);
        }

        public ArrayList QueryPBX(ATGuid a_pbxGuid, ATTPBXLineQueryParam a_queryParam, string a_query)
        {
            string query = (a_query ?? string.Empty).Trim();
            bool allPBX = a_pbxGuid == null || a_pbxGuid.IsEmptyGuid;
            var result = new ArrayList();
            foreach (ATTPBXLineObjectSerial line in ATDirectoryServices.GetChildObjects(ContainerPBXLineGuid, null, new[] { ObjectClass }, false)
                .Select(o => ((ATTPBXLineObjectSerial)o.Data).Clone())
                .Where(l => allPBX || l.PBXGuid.Equals(a_pbxGuid))
                .OrderBy(l => l.Name, StringComparer.CurrentCultureIgnoreCase))
            {
                string name = line.Name ?? string.Empty;
                string address = line.LineAddress ?? string.Empty;
                bool selected;
                switch (a_queryParam)
                {
                    case ATTPBXLineQueryParam.LINE_BY_NAME:
                        selected = name.IndexOf(query, StringComparison.CurrentCultureIgnoreCase) >= 0;
                        break;
                    case ATTPBXLineQueryParam.LINE_BY_ADDRESS:
                        selected = address.StartsWith(query, StringComparison.OrdinalIgnoreCase);
                        break;
                    case ATTPBXLineQueryParam.GetLinesFromPBX:
                        selected = line.Guid.Equals(query) || line.PBXGuid.Equals(query);
                        break;
                    case ATTPBXLineQueryParam.ExactOrAny:
                        selected = query.Length > 0 && (BeginsWith(name, query) || BeginsWith(address, query));
                        break;
                    case ATTPBXLineQueryParam.LINE_BY_FULLTEXT:
                        selected = name.IndexOf(query, StringComparison.CurrentCultureIgnoreCase) >= 0
                            || address.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0;
                        break;
                    default:
                        selected = true;
                        break;
                }

                if (selected)
                {
                    result.Add(line);
                }
            }

            return result;
        }

        /// <summary>The text is the query or begins with it; '*' in the query stands for any text.</summary>
        private static bool BeginsWith(string a_text, string a_query)
        {
            string pattern = "^" + string.Join(".*", a_query.Split('*').Select(System.Text.RegularExpressions.Regex.Escape));
            return System.Text.RegularExpressions.Regex.IsMatch(a_text, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
        }
    }
}
