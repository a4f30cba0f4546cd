/*
 * Keeps one cached list of the machine's services, built on first request, sorted by display name
 * and tagged with favorite status. Refreshing updates the cached controllers without enumerating
 * again, so later-installed services are not listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;

namespace ServiceManagerTray
{
    class ServiceDataSource
    {
        List<ServiceWrapper> services;

        public List<ServiceWrapper> GetServices(bool refresh_services)
        {
            if (services == null)
            {
                LoadServices();
            }

            if (refresh_services)
            {
                Refresh();
            }

            return services;
        }

        public List<ServiceWrapper> Services { get { return GetServices(false); } }

        public void Refresh()
        {
            // Before the list has been loaded, services is null and this call throws.
            services.ForEach( s => s.ServiceController.Refresh());
        }

        void LoadServices()
        {
            services = new List<ServiceWrapper>();

            foreach (var service in ServiceController.GetServices().OrderBy(s => s.DisplayName))
            {
                var wrapper = new ServiceWrapper(service, Properties.Settings.Default.Favorites.Contains(service.ServiceName));
                services.Add(wrapper);
            }
        }
    }
}
