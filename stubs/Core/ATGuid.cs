// Stand-in for the Atlas server: the server's GUID type.
using System;

namespace CALBEREL.Atlas
{
    [Serializable]
    public class ATGuid : IComparable
    {
        public static readonly ATGuid Empty = new ATGuid(System.Guid.Empty);

        public Guid Guid { get; private set; }

        public ATGuid(Guid a_guid) { Guid = a_guid; }

        public ATGuid(ATGuid a_guid) : this(a_guid == null ? System.Guid.Empty : a_guid.Guid) { }

        public ATGuid(string a_guid) : this(System.Guid.Parse(a_guid)) { }

        public bool IsEmptyGuid => Guid == System.Guid.Empty;

        public static ATGuid EmptyGuid() => new ATGuid(System.Guid.Empty);

        public static ATGuid NewGuid() => new ATGuid(System.Guid.NewGuid());

        public static ATGuid Parse(string a_guid) => new ATGuid(a_guid);

        public static bool IsValidGuid(string a_guid) => System.Guid.TryParse(a_guid, out _);

        public static implicit operator Guid(ATGuid a_guid) => a_guid == null ? System.Guid.Empty : a_guid.Guid;

        public static bool operator ==(ATGuid a, ATGuid b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.Guid == b.Guid);

        public static bool operator !=(ATGuid a, ATGuid b) => !(a == b);

        public override bool Equals(object obj)
        {
            if (obj is ATGuid g) return g.Guid == Guid;
            if (obj is Guid r) return r == Guid;
            if (obj is string s) return System.Guid.TryParse(s, out Guid p) && p == Guid;
            return false;
        }

        public override int GetHashCode() => Guid.GetHashCode();

        public int CompareTo(object obj) => Guid.CompareTo(obj is ATGuid g ? g.Guid : (Guid)obj);

        public override string ToString() => Guid.ToString();
    }
}
