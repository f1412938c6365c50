/*
 * Provides one shared logger for the config module, created on first access under a lock.
 */
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.Resource;

/// <summary>
/// Contains utility classes
/// </summary>
namespace CALBEREL.Atlas.Config
{
    /// <summary>
    /// LogConfig contains all static logging objects
    /// </summary>
    internal sealed class LogConfig
    {
        #region member variables

        private static IATLoggingEx m_logGeneric = null;
        /// <summary>
        /// Lock object used only to guard creation of the logger.
        /// </summary>
        private static object m_csGeneric = new object();

        #endregion

        #region properties

        /// <summary>
        /// Gets the Generic logging object.
        /// </summary>
        /// <returns>IATLoggingEx</returns>
        public static IATLoggingEx Generic
        {
            get
            {
                // The outer check skips the lock once the logger exists. The inner check stops two
                // threads that both passed the outer check from each creating a logger.
                if (m_logGeneric == null)
                {
                    lock (m_csGeneric)
                    {
                        if (m_logGeneric == null)
                        {
                            m_logGeneric = new ATLoggingEx(
                                "ConfigModule",
                                "ConfigModule.LogCategory.Module");
                        }
                    }
                }

                return m_logGeneric;
            }
        }
        #endregion
    }
}
