// Stand-in for the Atlas server: the products an installation can be.
namespace CALBEREL.Atlas
{
    public enum ATProductCALBEREL
    {
        CALBEREL,
        Atlas_CmC,
        GroupwareAddin,
        NuRec,
    }
}
