/*
 * Tests the service list, the brightness helper, the window's grid and tray menu, and the install
 * switch, all against the sample data copied beside the tests. The static constructor of the
 * shared base class points the registry and SystemRoot at that sample before any test reads them.
 * The form test edits grid cells and checks the saved settings and the tray menu. The switch test
 * runs the built program as a separate process and reads the log line left in the temp folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ServiceManagerTray.Tests
{
    // Mono reads MONO_REGISTRY_PATH once a process, so the tests share the copy of the sample data
    // that the build puts beside them; none writes to it.
    public abstract class SampleTest
    {
        static SampleTest()
        {
            var sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample");
            // This must happen before the first registry read in the process, hence a static
            // constructor that runs ahead of any test.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(sample, "registry"));
            Environment.SetEnvironmentVariable("SystemRoot", sample);
        }
    }

    public class ServiceTests : SampleTest
    {
        [Fact]
        public void ListsServicesByDisplayNameAndRefreshesStatuses()
        {
            var source = new ServiceDataSource();
            var services = source.Services;
            Assert.Equal(new[] { "Audio Service", "Clock Sync", "Image Acquisition" }, services.Select(s => s.DisplayName));
            // The second service has no description, so an empty string is expected rather than
            // null.
            Assert.Equal(new[] { "Plays sound for programs.", "" }, services.Take(2).Select(s => s.Description));
            Assert.True(services[0].IsRunning);
            services[1].Start();
            // The wrapper already held keeps Stopped, because a controller's Status only takes the
            // new state on Refresh; GetServices(true) returns Running.
            Assert.Equal(ServiceControllerStatus.Stopped, services[1].Status);
            Assert.Equal(ServiceControllerStatus.Running, source.GetServices(true)[1].Status);
        }

        [Fact]
        public void DescriptionIsLoadedFromTheModule()
        {
            Assert.Equal("Acquires images from scanners and cameras.", new ServiceDataSource().Services[2].Description);
        }

        [Fact]
        public void ChangeBrightnessClampsEachChannel()
        {
            // 10-20 clamps to 0, while 250-20=230 and 100-20=80; below, 250+20=270 clamps to 255.
            Assert.Equal(Color.FromArgb(0, 230, 80), Color.FromArgb(10, 250, 100).ChangeBrightness(-20));
            Assert.Equal(Color.FromArgb(30, 255, 120), Color.FromArgb(10, 250, 100).ChangeBrightness(20));
        }
    }

    public class ProgramTests : SampleTest
    {
        [Fact]
        public void TickingRunningStartsAndTickingFavouriteAddsToSettingsAndTray()
        {
            // Clearing first stops favourites saved by earlier runs from changing the tray menu.
            Properties.Settings.Default.Favorites.Clear();
            using (var form = new ServiceManagerForm())
            {
                form.Show();
                var clock = form.Controls.OfType<DataGridView>().Single().Rows[1];
                clock.Cells["IsRunning"].Value = true;
                Assert.Equal(ServiceControllerStatus.Running, clock.Cells["Status"].Value);

                clock.Cells["IsFavorite"].Value = true;
                Assert.Contains("clock", Properties.Settings.Default.Favorites.Cast<string>());
                var item = form.trayIcon.ContextMenu.MenuItems[0];
                Assert.Equal("Clock Sync", item.Text);
                Assert.True(item.Checked);

                clock.Cells["IsFavorite"].Value = false;
                Assert.Empty(Properties.Settings.Default.Favorites);
                // With no favourites, only the separator, Show and Exit remain.
                Assert.Equal(3, form.trayIcon.ContextMenu.MenuItems.Count);
            }
        }

        [Fact]
        public void InstallSwitchHandsTheCodeToTheInstaller()
        {
            // A fresh code keeps an older line in the shared log from matching.
            var code = "{" + Guid.NewGuid() + "}";
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceManagerTray.exe");
            using (var program = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" /u=" + code) { UseShellExecute = false }))
            {
                Assert.True(program.WaitForExit(30000));
            }
            var log = Path.Combine(Path.GetTempPath(), "msiexec.log");
            Assert.True(SpinWait.SpinUntil(() => File.Exists(log) && File.ReadAllText(log).Contains("/i " + code), 5000));
        }
    }
}
