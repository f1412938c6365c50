// Stand-in for the Atlas server: the state of the software assurance (up-to-date option) of a licence.
namespace CALBEREL.Atlas.License
{
    public enum Up2DateOptions
    {
        NoAssurance = 0,
        Valid,
        Expired,
    }
}
