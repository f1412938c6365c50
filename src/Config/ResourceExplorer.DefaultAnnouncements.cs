/*
 * Creates the default announcements for a language through the UMS workflow. If the UMS manager is
 * missing or the call throws, a one-shot timer calls this method again via Instance after 10
 * seconds with the same language, repeating until a call succeeds. The timer field is shared and
 * only touched under m_timerDefaultAnnouncementsLock.
 */
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.UMS;
using System;
using UMS = CALBEREL.Atlas.UMS;

namespace CALBEREL.Atlas.Config
{
	public partial class ResourceExplorer : ICFGResourceExplorer
	{
		internal void CreateDefaultAnnouncements(string language)
		{
			bool retryCreation = true;
			try
			{
				IUMSManagerConfig ummWorkflow;
				if ((ummWorkflow = CALBEREL.Atlas.Config.Base.UM.UMSManagerConfig) != null)
				{
					// Any pending retry timer is disposed before creating. A failure below then
					// finds the field null and schedules a fresh timer.
					lock (m_timerDefaultAnnouncementsLock)
					{
						if (m_timerDefaultAnnouncements != null)
						{
							m_timerDefaultAnnouncements.Dispose();
							m_timerDefaultAnnouncements = null;
						}
					}

					ummWorkflow.ManagerWorkflow.CreateDefaultAnnouncements(language);

					retryCreation = false;
				}
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ResourceExporter.CreateDefaultAnnouncements", ex);
			}
			finally
			{
				try
				{
					if (retryCreation)
					{
						lock (m_timerDefaultAnnouncementsLock)
						{
							if (m_timerDefaultAnnouncements == null)
							{
								// 10 * 1000 ms is 10 seconds. With AutoReset false, each timer
								// fires once, and every retry schedules itself again in its own
								// finally block.
								m_timerDefaultAnnouncements = new System.Timers.Timer(10 * 1000d);
								m_timerDefaultAnnouncements.AutoReset = false;
								m_timerDefaultAnnouncements.Elapsed += (source, e) => { Instance.CreateDefaultAnnouncements(language); };
							}

							// Skips Start when a retry is already pending, so concurrent failures
							// do not restart the countdown.
							if (m_timerDefaultAnnouncements.Enabled == false)
							{
								m_timerDefaultAnnouncements.Start();
							}
						}
					}
				}
				catch (Exception ex)
				{
					LogConfig.Generic.LOG_ERROR("ResourceExporter.CreateDefaultAnnouncements.Restart", ex);
				}
			}
		}
	}
}
