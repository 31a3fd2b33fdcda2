/*
 * Loads the server names from servers.json in the application folder into the list view and pings
 * them all when the button is pressed. Each reply comes back through the OnRoundTrip event, whose
 * index matches a server's position in the list and in the view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace VELRALIX
{
    public partial class MainForm : Form
    {
        private List<string> servers;

        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            servers = Utils.JsonToObject<List<string>>(File.ReadAllText(Path.Combine(Utils.AppPath(), "servers.json")));
            foreach (string server in servers)
            {
                // The empty second subitem creates the Ping cell that the round-trip handler
                // writes through SubItems[1].
                serversListView.Items.Add(server).SubItems.Add("");
            }
            ServersRoundTrip.OnRoundTrip += ServersRoundTrip_OnRoundTrip;
        }

        private void ServersRoundTrip_OnRoundTrip(object sender, int index, int roundTrip)
        {
            // BeginInvoke posts the update to the UI thread, so the handler works whichever thread
            // raises the event.
            BeginInvoke(new Action(() => serversListView.Items[index].SubItems[1].Text = roundTrip + " ms"));
        }

        private async void pingButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in serversListView.Items)
            {
                item.SubItems[1].Text = "";
            }
            pingButton.Enabled = false;
            try
            {
                await ServersRoundTrip.ComplexPing(servers);
            }
            catch (Exception ex)
            {
                // GetBaseException unwraps an AggregateException from ComplexPing, so the
                // innermost message is shown.
                MessageBox.Show(ex.GetBaseException().Message, Text);
            }
            pingButton.Enabled = true;
        }
    }
}
