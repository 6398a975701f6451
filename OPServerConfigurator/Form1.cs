using System;
using System.Windows.Forms;

namespace OPServerConfigurator
{
    public partial class Form1 : Form
    {
        public Form1(string ver)
        {
            InitializeComponent();
            this.Text += " " + ver;
            LoadEntries();
        }

        // The server's entries, up to the first empty one.
        private void LoadEntries()
        {
            dataGridView1.Rows.Clear();
            string entry;
            for (int i = 0; !String.IsNullOrEmpty(entry = Program.opcService.get_EntryConfig(i)); i++)
                dataGridView1.Rows.Add(entry, Program.opcService.get_ConnectionStatus(i).ToString());
        }

        // Writes the rows that are not empty back in order, then an empty entry to end the list.
        private void buttonApply_Click(object sender, EventArgs e)
        {
            int n = 0;
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                string entry = row.Cells[0].Value as string;
                if (!String.IsNullOrEmpty(entry))
                    Program.opcService.set_EntryConfig(n++, entry);
            }
            Program.opcService.set_EntryConfig(n, "");
            LoadEntries();
        }
    }
}
