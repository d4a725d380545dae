/*
 * Lets the user pick a decimal value through display names. The caller fills Listitems and
 * Listvalues as parallel lists and sets Decimalvalue. PrepareControl then builds one combo entry
 * per name/value pair, selects the first entry whose value equals Decimalvalue, and calls
 * HasChanged(false). Choosing an entry writes its value into Decimalvalue, and a key or mouse
 * release asks for a new render.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace mywidgets
{
    public class mydropdown : basecontrol
    {
        List<string> listitems = new List<string>();

        public List<string> Listitems
        {
            get { return listitems; }
        }
        List<Decimal> listvalues = new List<decimal>();

        public List<decimal> Listvalues
        {
            get { return listvalues; }
        }

	public mydropdown()
        {
          InitializeComponent();
           this.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        }

        public String Label
        {
            set { this.lblName.Text = value; }
        }

        public void PrepareControl()
        {
            this.cbCombo.Items.Clear();
            // Pairs stop at the shorter list. For example, three names and two values give two
            // entries.
            for (int i=0;i<listitems.Count && i<listvalues.Count;i++)
            {
         

                cbCombo.Items.Add(new cbdata(listitems[i], listvalues[i]));
            }

            foreach (cbdata cb in cbCombo.Items)
            {
                // The first equal value wins. If nothing matches, no entry is selected. Setting
                // SelectedItem raises cbCombo_SelectedIndexChanged, which writes the same value
                // back.
                if (cb.Value == Decimalvalue)
                {
                    cbCombo.SelectedItem = cb;
                    break;
                }

                   
            }
            // Called after the selection, whose handler has already written Decimalvalue.
            HasChanged(false);

        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Code généré par le Concepteur de composants
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ComboBox cbCombo;
        private System.Windows.Forms.Label lblName;

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbCombo = new System.Windows.Forms.ComboBox();
            this.lblName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbCombo
            // 
            this.cbCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCombo.FormattingEnabled = true;
            this.cbCombo.Location = new System.Drawing.Point(6, 3);
            this.cbCombo.Name = "cbCombo";
            this.cbCombo.Size = new System.Drawing.Size(310, 21);
            this.cbCombo.TabIndex = 0;
            this.cbCombo.SelectedIndexChanged += new System.EventHandler(this.cbCombo_SelectedIndexChanged);
            this.cbCombo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cbCombo_KeyUp);
            this.cbCombo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cbCombo_MouseUp);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(322, 6);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(39, 13);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "Label1";
            // 
            // mydropdown
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.cbCombo);
            this.Name = "mydropdown";
            this.Size = new System.Drawing.Size(415, 32);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        private void cbCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every item is a cbdata because PrepareControl adds only those, and the DropDownList
            // style blocks typed text.
            Decimalvalue = ((cbdata)cbCombo.SelectedItem).Value;
            if (ParentForm != null)
            {
                // Refresh also redraws the child controls, which in SimpleMaterialEditor means the
                // preview box repaints with the new value.
                ParentForm.Refresh();            
            }
        }

        private void cbCombo_KeyUp(object sender, KeyEventArgs e)
        {
             RefreshRender();
        }

        private void cbCombo_MouseUp(object sender, MouseEventArgs e)
        {
            RefreshRender();
        }




    }

    /// <summary>
    /// Pairs a display name with its value. ToString supplies the text shown in the combo box.
    /// </summary>
    public class cbdata
    {
        string name;

        decimal value;


        public cbdata(string name, decimal value)
        {
            this.name = name;
            this.value = value;
        }

        public override string ToString()
        {
            return name;
        }

        public decimal Value
        {
            get{return value;}
        }
    }
}
