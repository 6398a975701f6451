namespace OPServerConfigurator
{
    partial class Form1
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnEntry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnEntry,
            this.ColumnStatus});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColumnEntry.HeaderText = "Entry";
            this.ColumnEntry.Width = 380;
            this.ColumnStatus.HeaderText = "Status";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Width = 130;
            this.buttonApply.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonApply.Text = "Apply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            this.ClientSize = new System.Drawing.Size(584, 353);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.buttonApply);
            this.Text = "OPServerConfigurator";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEntry;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStatus;
        private System.Windows.Forms.Button buttonApply;
    }
}
