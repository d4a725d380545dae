/*
 * Asks the user for one line of text in a dialog. The constructor sets the caption and prompt and
 * hooks the key and validation handlers. Pressing Return or clicking OK goes through UserAccepted,
 * which accepts only non-empty text. Escape and the Cancel button close the dialog as cancelled.
 * The caller then reads the entry through GetText.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RenraRen
{
    public partial class TextRequest : System.Windows.Forms.Form
    {
        private bool AlphaNumericValidation;

        public TextRequest(string HeaderText,string RequestText,bool AlphaNumericValidation)
        {
            InitializeComponent();

            this.Text = HeaderText;
            lblText.Text = RequestText;
            this.AlphaNumericValidation = AlphaNumericValidation;
            // The form gets key presses typed into the text box because the designer sets
            // KeyPreview to true.
            this.KeyPress += new KeyPressEventHandler(TextRequest_KeyPress);
            this.textIN.Validating += new System.ComponentModel.CancelEventHandler(this.textIN_Validating);
         
        }

        private void textIN_Validating(object sender, CancelEventArgs e)
        {
            // Only applies when the dialog was created with AlphaNumericValidation; cancelling
            // keeps the focus in the text box. The Cancel button does not validate, so it still
            // closes the dialog.
            if (AlphaNumericValidation && !Validations.isAlphanumeric(textIN.Text))
            {
                e.Cancel=true;
            }
        }

        void TextRequest_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(Keys.Return))
            {
                UserAccepted();
            }
            else if (e.KeyChar == (char)(Keys.Escape))
            {
                // Setting Cancel before closing lets the caller tell Escape apart from acceptance.
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
                
            }
        }

        public string GetText()
        {
            return this.textIN.Text;

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            UserAccepted();

        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer already gives this button DialogResult Cancel, so the dialog returns
            // Cancel.
            this.Close();
            
        }

        private void UserAccepted()
        {
           // Empty input leaves DialogResult unchanged, so Return or OK with an empty box keeps
           // the dialog open.
           if (textIN.Text == "")
               return;

           this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
