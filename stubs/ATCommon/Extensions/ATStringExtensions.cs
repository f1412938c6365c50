// Stand-in for the Atlas server: the common library's extension methods for texts.
namespace CALBEREL.Atlas.ATCommon.Extensions
{
    public static class ATStringExtensions
    {
        /// <summary>The GUID the text holds; the empty GUID when it holds none.</summary>
        public static ATGuid ATToGuid(this string a_text)
        {
            return ATGuid.IsValidGuid(a_text) ? new ATGuid(a_text) : ATGuid.EmptyGuid();
        }
    }
}
