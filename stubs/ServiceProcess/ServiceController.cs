// Stand-in for the Windows service control manager (System.ServiceProcess) where there is none.
// The services are the subkeys of HKLM\System\CurrentControlSet\Services; one whose Start value is 2
// (automatic) is running at first. Start and Stop change the state kept here, and Status shows it
// after Refresh.
using System.Linq;
using Microsoft.Win32;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus { Stopped = 1, Running = 4 }

    public class ServiceController
    {
        ServiceControllerStatus state;

        ServiceController(RegistryKey key, string name)
        {
            ServiceName = name;
            DisplayName = key.GetValue("DisplayName", name) as string;
            state = Equals(key.GetValue("Start"), 2) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            Status = state;
            key.Close();
        }

        public string ServiceName { get; private set; }
        public string DisplayName { get; private set; }
        public ServiceControllerStatus Status { get; private set; }

        public static ServiceController[] GetServices()
        {
            using (var services = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Services"))
            {
                return services.GetSubKeyNames().Select(name => new ServiceController(services.OpenSubKey(name), name)).ToArray();
            }
        }

        public void Refresh() { Status = state; }
        public void Start() { state = ServiceControllerStatus.Running; }
        public void Stop() { state = ServiceControllerStatus.Stopped; }
    }
}
