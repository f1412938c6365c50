// Stand-in for the Atlas server: helpers of the logging services.
namespace CALBEREL.Atlas.Log
{
    public static class ATLogHelperClass
    {
        /// <summary>The storable settings of a category's handler (not yet in the directory: RDN is null).</summary>
        public static ATLogHandlerData GetHandlerData(ATLogHandlerInfo a_handlerInfo)
        {
            return new ATLogHandlerData
            {
                Key = a_handlerInfo.Key,
                ClassName = a_handlerInfo.ClassName,
                LogLevel = a_handlerInfo.LogLevel,
                Parameters = a_handlerInfo.GetParameterCollection(),
            };
        }
    }
}
