namespace VELRALIX
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serversListView = new System.Windows.Forms.ListView();
            this.serverColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.pingColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.pingButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // serversListView
            // 
            this.serversListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.serverColumnHeader,
            this.pingColumnHeader});
            this.serversListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serversListView.Name = "serversListView";
            this.serversListView.TabIndex = 0;
            this.serversListView.View = System.Windows.Forms.View.Details;
            // 
            // serverColumnHeader
            // 
            this.serverColumnHeader.Text = "Server";
            this.serverColumnHeader.Width = 200;
            // 
            // pingColumnHeader
            // 
            this.pingColumnHeader.Text = "Ping";
            this.pingColumnHeader.Width = 80;
            // 
            // pingButton
            // 
            this.pingButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pingButton.Name = "pingButton";
            this.pingButton.TabIndex = 1;
            this.pingButton.Text = "Ping";
            this.pingButton.Click += new System.EventHandler(this.pingButton_Click);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(320, 240);
            this.Controls.Add(this.serversListView);
            this.Controls.Add(this.pingButton);
            this.Name = "MainForm";
            this.Text = "VELRALIX";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView serversListView;
        private System.Windows.Forms.ColumnHeader serverColumnHeader;
        private System.Windows.Forms.ColumnHeader pingColumnHeader;
        private System.Windows.Forms.Button pingButton;
    }
}
