using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ServiceManagerTray
{
    /// <summary>
    /// Lists the services, each with a favourite and a running check box, and keeps a tray icon whose
    /// menu starts and stops the favourites. Closing the window hides it; the tray's Exit ends the program.
    /// </summary>
    class ServiceManagerForm : Form
    {
        ServiceDataSource dataSource = new ServiceDataSource();
        DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };
        internal NotifyIcon trayIcon = new NotifyIcon { Icon = SystemIcons.Application, Text = "Service Manager", ContextMenu = new ContextMenu() };

        public ServiceManagerForm()
        {
            Text = "Service Manager";
            Size = new Size(900, 500);
            Controls.Add(grid);
            grid.DataBindingComplete += GridDataBindingComplete;
            grid.DataSource = new BindingList<ServiceWrapper>(dataSource.Services);

            // A tick is committed at once, so the service starts or stops without leaving the cell.
            grid.CellContentClick += (s, e) => grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            grid.CellValueChanged += GridCellValueChanged;
            grid.CellFormatting += GridCellFormatting;
            Activated += (s, e) => RefreshStatuses();
            FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };

            trayIcon.Visible = true;
            UpdateTrayMenu();
        }

        // The columns are made by the binding, so they are set up once it is done.
        void GridDataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            grid.Columns["ServiceController"].Visible = false;
            grid.Columns["Description"].DisplayIndex = grid.Columns.Count - 1;
            grid.Columns["Description"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        void GridCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (grid.Columns[e.ColumnIndex].DataPropertyName == "IsFavorite")
            {
                // Assigning the changed collection back marks it for saving.
                Properties.Settings.Default.Favorites = Properties.Settings.Default.Favorites;
                Properties.Settings.Default.Save();
            }
            RefreshStatuses();
        }

        // Services that aren't running are set apart by a darker back colour.
        void GridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (!((ServiceWrapper)grid.Rows[e.RowIndex].DataBoundItem).IsRunning)
            {
                e.CellStyle.BackColor = grid.DefaultCellStyle.BackColor.ChangeBrightness(-40);
            }
        }

        void RefreshStatuses()
        {
            dataSource.GetServices(true);
            grid.Invalidate();
            UpdateTrayMenu();
        }

        void UpdateTrayMenu()
        {
            var items = trayIcon.ContextMenu.MenuItems;
            items.Clear();
            foreach (var service in dataSource.Services.Where(s => s.IsFavorite))
            {
                items.Add(service.DisplayName, (s, e) => { service.IsRunning = !service.IsRunning; RefreshStatuses(); }).Checked = service.IsRunning;
            }
            items.Add("-");
            items.Add("Show", (s, e) => { Show(); Activate(); });
            items.Add("Exit", (s, e) => { trayIcon.Visible = false; Application.Exit(); });
        }
    }
}
