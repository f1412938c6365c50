// Stand-in for the Atlas server: the outcome of the PIN policy check of the phone access.
namespace CALBEREL.Atlas.UMS
{
    public enum PINPolicyResult
    {
        Ok = 0,
        TooShort,
        NotNumeric,

        /// <summary>One digit only, or digits in a row (e.g. 123456).</summary>
        Trivial,
    }
}
