/*
 * Track bar that never draws its focus cue.
 */
using System.Windows.Forms;

namespace mywidgets
{
    public class NoFocusTrackBar: System.Windows.Forms.TrackBar
    {
        protected override bool ShowFocusCues
        { get { return false; } }
    }
}
