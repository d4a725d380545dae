/*
 * Shows a labelled checkbox that stores its state in the inherited Decimalvalue as 1 or 0. Load
 * copies a preset Decimalvalue into the box. Releasing a mouse button or key on the box calls
 * RefreshRender.
 */
using System;
using System.Windows.Forms;

namespace mywidgets
{
    public partial class mycheckbox : basecontrol
    {


        public bool Checked
        { get { return cb1.Checked; } }

        public mycheckbox()
        {
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));

            InitializeComponent();
        }

        private void cb1_CheckedChanged(object sender, EventArgs e)
        {
            if (cb1.Checked)
                Decimalvalue=1;
            else
                Decimalvalue=0;

        }

         private void mycheckbox_Load(object sender, EventArgs e)
        {
            // Any positive value counts as checked. Setting cb1.Checked then fires CheckedChanged,
            // which turns a value such as 3 into 1.
            if (Decimalvalue > 0)
                cb1.Checked=true;
            else
                cb1.Checked=false;
        }
     




        public string Label
        {
            set
            {
                lblName.Text = value;
            }
        }


        public void PrepareControl()
        {
            // This is the same base call that the panel update uses to find edited controls.
            HasChanged(false);
            
        }





        private void cb1_MouseUp(object sender, MouseEventArgs e)
        {
            RefreshRender();
        }

        private void cb1_KeyUp(object sender, KeyEventArgs e)
        {
            RefreshRender();
        }
    }



  
}
