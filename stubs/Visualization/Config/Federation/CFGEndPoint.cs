// Stand-in for the Atlas server: a federation peer (remote end point) in the federation settings
// that the federation settings manager loads and saves.
using System;

namespace CALBEREL.Atlas.Visualization.Config.Federation
{
    [Serializable]
    public class CFGEndPoint : ATVisualParamObject
    {
        public Guid ID { get; set; } = Guid.NewGuid();

        public string RemoteHostName { get; set; }

        public string RemoteHostAddress { get; set; }

        public int RemoteHostPort { get; set; }

        public string RemoteHostProtocol { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1}:{2} ({3})", RemoteHostName, RemoteHostAddress, RemoteHostPort, RemoteHostProtocol);
        }
    }
}
