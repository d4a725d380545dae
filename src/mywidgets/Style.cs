/*
 * Declares a three-value enum whose members Style1 to Style3 are 0 to 2.
 */
using System.Windows.Forms;

namespace mywidgets
{
    #region Styles Helper

    public enum Style
	{
		Style1,
		Style2,
		Style3
	};

    #endregion
}
