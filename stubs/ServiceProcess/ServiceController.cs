// Stand-in for System.ServiceProcess (the Windows Service Control Manager) as SQLInfo.cs uses it:
// ServiceController.GetServices with DisplayName and Status. The services are the lines of
// $STANDIN_DIR/services, "<display name> TAB <status>" (Running, Stopped, ...), read on every call.
using System;
using System.Collections.Generic;
using System.IO;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController
    {
        private string m_displayName;
        private ServiceControllerStatus m_status;

        /// <summary>
        /// The public ServiceController has public constructors that take a service name; in this
        /// stub, instances come only from GetServices.
        /// </summary>
        private ServiceController(string displayName, ServiceControllerStatus status)
        {
            m_displayName = displayName;
            m_status = status;
        }

        public string DisplayName
        {
            get { return m_displayName; }
        }

        public ServiceControllerStatus Status
        {
            get { return m_status; }
        }

        public static ServiceController[] GetServices()
        {
            string dir = Environment.GetEnvironmentVariable("STANDIN_DIR");
            if (string.IsNullOrEmpty(dir))
                dir = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".standin");
            string file = Path.Combine(dir, "services");

            List<ServiceController> services = new List<ServiceController>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] fields = line.Split('\t');
                    if (fields.Length < 2 || fields[0].Length == 0)
                        continue;
                    services.Add(new ServiceController(fields[0],
                        (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), fields[1].Trim(), true)));
                }
            }
            return services.ToArray();
        }
    }
}
