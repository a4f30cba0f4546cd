/*
 * Wraps one service controller with its description, favorite flag and start and stop actions. The
 * description comes from the service's registry key, and a value starting with '@' is resolved as
 * a resource string. Setting IsFavorite edits the settings favorites collection, and setting
 * IsRunning starts or stops the service.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using Microsoft.Win32;

namespace ServiceManagerTray
{
    class ServiceWrapper
    {
        public ServiceWrapper(ServiceController service, bool isFavorite)
        {
            ServiceController = service;
            this.favorite = isFavorite;
            LoadDescription();
        }

        private void LoadDescription()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Services\" + ServiceController.ServiceName);

            var description = key.GetValue("Description") as string;
            key.Close();

            // A service with no Description value gets an empty string, so the '@' check never
            // runs on null.
            if (description == null)
            {
                description = string.Empty;
            }

            if (description.StartsWith("@"))
            {
                description = ResourceHelper.LoadWin32Resource(description);
            }

            this.Description = description;
        }

        public string Description { get; private set; }
        private bool favorite;
        public bool IsFavorite
        {
            get { return this.favorite; }
            set 
            {
                if (value == false)
                {
                    // Only the in-memory settings collection changes, and nothing here saves it.
                    Properties.Settings.Default.Favorites.Remove(ServiceController.ServiceName);
                }
                else
                {
                    Properties.Settings.Default.Favorites.Add(ServiceController.ServiceName);
                }
                this.favorite = value;
            }
        }

        public bool IsRunning
        {
            // Reads the status cached by the controller, which is current only as of its last
            // refresh.
            get { return ServiceController.Status == ServiceControllerStatus.Running; }
            set
            {
                if (value)
                {
                    this.Start();
                }
                else
                {
                    this.Stop();
                }
            }
        }

        public void Start()
        {
            // Refreshing first makes the check use the live status; a paused service or one still
            // changing state is not started.
            ServiceController.Refresh();
            if (ServiceController.Status == ServiceControllerStatus.Stopped)
            {
                ServiceController.Start();
            }
        }

        public void Stop()
        {
            ServiceController.Refresh();
            // Only a running service is stopped, so paused or pending services are left as they
            // are.
            if (ServiceController.Status == ServiceControllerStatus.Running)
            {
                ServiceController.Stop();
            }
        }

        public string DisplayName { get { return ServiceController.DisplayName; } }
        public ServiceControllerStatus Status { get { return ServiceController.Status; } }

        public ServiceController ServiceController { get; private set; }
    }
}
