using System;
using System.Windows.Forms;

namespace RenraRen
{
    /// <summary>
    /// Asks what to do with a name that is taken: another name, or Replace, which keeps the
    /// original name so the existing material is overwritten. Cancel drops the operation.
    /// </summary>
    public class renamereplacecancel : TextRequest
    {
        private CheckBox cbReplace;
        private string originalname;

        public renamereplacecancel()
            : base(strings.REPLACEMAT, strings.MATEXIST, true)
        {
            cbReplace = new CheckBox();
            cbReplace.AutoSize = true;
            cbReplace.Location = new System.Drawing.Point(14, 68);
            cbReplace.Name = "cbReplace";
            cbReplace.Text = "Replace";
            cbReplace.CheckedChanged += new EventHandler(cbReplace_CheckedChanged);
            Controls.Add(cbReplace);
            Controls["btnOK"].Top += 24;
            Controls["btnCancel"].Top += 24;
            ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height + 24);
        }

        public string name
        {
            get { return GetText(); }
            set
            {
                originalname = value;
                Controls["textIN"].Text = value;
            }
        }

        public bool Replace
        {
            get { return cbReplace.Checked; }
        }

        private void cbReplace_CheckedChanged(object sender, EventArgs e)
        {
            Control text = Controls["textIN"];
            if (cbReplace.Checked)
                text.Text = originalname;
            text.Enabled = !cbReplace.Checked;
        }
    }
}
