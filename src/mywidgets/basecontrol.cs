using System;
using System.Windows.Forms;

namespace mywidgets
{
    /// <summary>
    /// Base of the setting widgets. Holds the parameter a widget edits and the values that
    /// readxmlcontrols reads from and sends to the preview. Setting a value marks the control
    /// changed and raises ValueChanged.
    /// </summary>
    public class basecontrol : UserControl
    {
        bool changed;
        decimal decimalvalue;
        float rvalue, gvalue, bvalue, xvalue, yvalue, zvalue;
        string stringvalue;

        /// <summary>
        /// Raised whenever one of the values is set.
        /// </summary>
        public event EventHandler ValueChanged;

        public string Datatype { get; set; }

        public int Parameter { get; set; }

        public decimal Decimalvalue
        {
            get { return decimalvalue; }
            set { decimalvalue = value; SetChanged(); }
        }

        public float RValue
        {
            get { return rvalue; }
            set { rvalue = value; SetChanged(); }
        }

        public float GValue
        {
            get { return gvalue; }
            set { gvalue = value; SetChanged(); }
        }

        public float BValue
        {
            get { return bvalue; }
            set { bvalue = value; SetChanged(); }
        }

        public float XValue
        {
            get { return xvalue; }
            set { xvalue = value; SetChanged(); }
        }

        public float YValue
        {
            get { return yvalue; }
            set { yvalue = value; SetChanged(); }
        }

        public float ZValue
        {
            get { return zvalue; }
            set { zvalue = value; SetChanged(); }
        }

        public string Stringvalue
        {
            get { return stringvalue; }
            set { stringvalue = value; SetChanged(); }
        }

        void SetChanged()
        {
            changed = true;
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns whether a value was set since the last call, and sets the flag to state, so
        /// HasChanged(false) reports each change once.
        /// </summary>
        public bool HasChanged(bool state)
        {
            bool wasChanged = changed;
            changed = state;
            return wasChanged;
        }

        /// <summary>
        /// Repaints the preview box of the form, the control named "renderview"; its Paint
        /// handler sends the changed values. Does nothing while the control is on no form.
        /// </summary>
        public void RefreshRender()
        {
            if (ParentForm == null)
                return;
            Control[] views = ParentForm.Controls.Find("renderview", true);
            if (views.Length > 0)
                views[0].Refresh();
        }
    }
}
