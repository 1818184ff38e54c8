/*
 * Records which SQL Server related Windows services exist and which are running, as six flags set
 * once by the constructor from a scan of installed services. The getters only report those flags.
 * The scan is private and never rerun, so an existing instance does not see later service changes.
 */
using System;
using System.ServiceProcess;
using ValvoRa.Properties;

namespace ValvoRa
{
    public class SQLInfo
    {
        private bool m_SQL2005;
        private bool m_SQL2005Running;
        private bool m_SQL2000;
        private bool m_SQL2000Running;
        private bool m_SQLWriter;
        private bool m_SQLWriterRunning;

        public bool IsSQL2005Present()
        {
            return m_SQL2005;
        }

        public bool IsSQL2005Running()
        {
            return m_SQL2005Running;
        }


        public bool IsSQL2000Present()
        {
            return m_SQL2000;
        }

        public bool IsSQL2000Running()
        {
            return m_SQL2000Running;
        }

        public bool IsSQLWriterPresent()
        {
             return m_SQLWriter;
        }

        public bool IsSQLWriterRunning()
        {
            return m_SQLWriterRunning;
        }


        

        public SQLInfo()
        {
            UpdateSQLInfo();
        }

        private void UpdateSQLInfo()
		{
			try 
			{
				// Any exception while listing or reading services is logged, and the flags set so
				// far remain; unmatched flags stay false.
				ServiceController[] ServiceList = ServiceController.GetServices();

                foreach (ServiceController sc in ServiceList) 
				{
                    // This first match uses a case-insensitive prefix, so several services can set
                    // it. The other two need the exact display name, and because of the else-if
                    // chain a service matching the prefix is never checked against them.
                    if (sc.DisplayName.StartsWith(InternalResources.SQL_2005_SERVICE_DISPLAY_NAME_START, StringComparison.CurrentCultureIgnoreCase)) 
					{
						m_SQL2005 = true;
						// Only the Running status at the moment of the scan counts, so a paused or
						// starting service leaves the flag false.
						if(sc.Status.Equals(ServiceControllerStatus.Running))
						{
							m_SQL2005Running = true;
						}
					}
                    else if (sc.DisplayName.Equals(InternalResources.SQL_2000_SERVICE_DISPLAY_NAME))
					{
						m_SQL2000 = true;
						if(sc.Status.Equals(ServiceControllerStatus.Running))
						{
                            m_SQL2000Running = true;
						}
					}
                    else if (sc.DisplayName.Equals(InternalResources.SQL_WRITER_SERVICE_DISPLAY_NAME))
                    {
                        m_SQLWriter = true;

                        if (sc.Status.Equals(ServiceControllerStatus.Running))
                        {
                            m_SQLWriterRunning = true;
                        }
                    }
				}
			}
			catch (Exception ex)
			{
                EqlUtil.DebugMessage("UpdateSQLInfo > Exception caught. " + ex);
			}
		}
        
    }
}
