// Stand-in for the Atlas server: whether a branch's licence contingent of a product is covered by the licence package.
namespace CALBEREL.Atlas.License
{
    public enum ATLicenseContingentInfoProductState
    {
        OK = 0,
        COMPLETE = OK,
        Valid = OK,
        NOK_CONTINGENT_EXCEEDED = 1,
        Invalid = NOK_CONTINGENT_EXCEEDED,
    }
}
