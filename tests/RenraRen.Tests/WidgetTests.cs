/*
 * Exercises the custom WinForms input widgets by building each one, setting its bounds and stored
 * value, calling PrepareControl, and then changing an inner child control the way a user would.
 * Each test checks that the stored value and the child controls agree. HasChanged(false) is
 * expected to be false after loading and true after a user edit. Helpers find a widget's children
 * by type and call its protected event methods through reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using mywidgets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenraRen.Tests
{
    public class WidgetTests
    {
        /// <summary>
        /// Returns the first child of type T; First throws InvalidOperationException when there is
        /// none.
        /// </summary>
        static T Child<T>(Control parent) where T : Control
        {
            return parent.Controls.OfType<T>().First();
        }

        /// <summary>
        /// Finds a non-public instance method, such as the protected OnScroll or OnLoad of a
        /// Control, and calls it with EventArgs.Empty. If no method has that name, GetMethod
        /// returns null and Invoke throws.
        /// </summary>
        static void Raise(Control control, string method)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void SliderLoadedValueIsNotAChangeButAUserChangeIsReportedOnce()
        {
            myslider slider = new myslider();
            slider.Min = 0;
            slider.Max = 2;
            slider.Decimalvalue = 0.5m;
            slider.PrepareControl();
            Assert.False(slider.HasChanged(false));

            // With Min 0 the bar holds the value times 1000, so 1.25 maps to 1250.
            Child<NumericUpDown>(slider).Value = 1.25m;
            Assert.Equal(1.25m, slider.Decimalvalue);
            Assert.Equal(1250, Child<TrackBar>(slider).Value);
            Assert.True(slider.HasChanged(false));
            // The second call reports false, so one read of a change also clears it.
            Assert.False(slider.HasChanged(false));
        }

        [Fact]
        public void SliderScalesTrackbarAndSteps()
        {
            myslider slider = new myslider();
            slider.Min = 0;
            slider.Max = 1;
            slider.Step = 0.1m;
            TrackBar bar = Child<TrackBar>(slider);
            // For the range 0 to 1 with Step 0.1, the bar's scale is 1000, its small change 50,
            // its large change 200 and its tick spacing 100.
            Assert.Equal(1000, bar.Maximum);
            Assert.Equal(50, bar.SmallChange);
            Assert.Equal(200, bar.LargeChange);
            Assert.Equal(100, bar.TickFrequency);

            slider.PrepareControl();
            bar.Value = 750;
            // Setting Value alone is not expected to update the slider; the scroll event is what
            // carries 750 back as 0.75.
            Raise(bar, "OnScroll");
            Assert.Equal(0.75m, slider.Decimalvalue);
        }

        [Fact]
        public void DropdownPairsItemsWithValuesAndSelectsByValue()
        {
            mydropdown drop = new mydropdown();
            drop.Listitems.AddRange(new[] { "Low", "High", "Extra" });
            drop.Listvalues.AddRange(new[] { 1m, 5m });
            drop.Decimalvalue = 5m;
            drop.PrepareControl();

            ComboBox combo = Child<ComboBox>(drop);
            // Three items but only two values, so the combo box holds only the two paired entries.
            Assert.Equal(2, combo.Items.Count);
            // The value 5 is paired with "High", so that item is selected.
            Assert.Equal("High", combo.SelectedItem.ToString());
            Assert.False(drop.HasChanged(false));

            combo.SelectedIndex = 0;
            Assert.Equal(1m, drop.Decimalvalue);
            Assert.True(drop.HasChanged(false));
        }

        [Fact]
        public void ColorPickerKeepsChannelsAsFractions()
        {
            mycolorpicker picker = new mycolorpicker();
            picker.RValue = 1f;
            picker.GValue = 0.5f;
            picker.BValue = 0f;
            Raise(picker, "OnLoad");
            picker.PrepareControl();
            Assert.Equal(255m, picker.Red);
            // Green 0.5 on the 0 to 255 scale shows as 128.
            Assert.Equal(128, ((TrackBar)picker.Controls["tbGreen"]).Value);
            Assert.False(picker.HasChanged(false));

            ((NumericUpDown)picker.Controls["nudB"]).Value = 51;
            // 51 out of 255 reads back as a blue fraction of 0.2.
            Assert.Equal(0.2f, picker.BValue, 4);
            Assert.True(picker.HasChanged(false));
        }

        [Fact]
        public void InfiniteSliderClampsToItsBounds()
        {
            myinfiniteslider slider = new myinfiniteslider();
            slider.Min = 0;
            slider.Max = 10;
            slider.Decimalvalue = 2;
            slider.PrepareControl();
            TrackBar bar = Child<TrackBar>(slider);
            // timer_Tick is taken from myinfiniteslider itself and called directly with a null
            // sender.
            MethodInfo tick = typeof(myinfiniteslider).GetMethod("timer_Tick", BindingFlags.Instance | BindingFlags.NonPublic);

            bar.Value = 1000;
            tick.Invoke(slider, new object[] { null, EventArgs.Empty });
            // A positive bar offset moves the value down from 2, and one tick ends it at Min 0.
            Assert.Equal(0m, slider.Value);

            bar.Value = -1000;
            tick.Invoke(slider, new object[] { null, EventArgs.Empty });
            tick.Invoke(slider, new object[] { null, EventArgs.Empty });
            tick.Invoke(slider, new object[] { null, EventArgs.Empty });
            // A negative offset moves it up, and after three ticks it rests at Max 10.
            Assert.Equal(10m, slider.Decimalvalue);
            Assert.True(slider.HasChanged(false));
        }

        [Fact]
        public void InfiniteSliderWithoutBoundsTakesAnyStoredValue()
        {
            myinfiniteslider slider = new myinfiniteslider();
            slider.Decimalvalue = -250;
            slider.PrepareControl();
            // Min and Max are not set here, so the stored -250 is accepted as it is.
            Assert.Equal(-250m, slider.Value);
        }

        [Fact]
        public void XyzSliderMovesReachTheXyzValues()
        {
            myxyz xyz = new myxyz();
            foreach (myslider axis in new[] { xyz.X, xyz.Y, xyz.Z })
            {
                axis.Min = -5;
                axis.Max = 5;
                axis.DecimalPlaces = 2;
            }
            xyz.XValue = 1f;
            xyz.YValue = 2f;
            xyz.ZValue = -3f;
            xyz.PrepareControl();
            Assert.Equal(-3m, xyz.Z.Decimalvalue);
            Assert.False(xyz.HasChanged(false));

            Child<NumericUpDown>(xyz.Y).Value = 4.5m;
            // Editing only Y marks the whole group as changed, while X and Z keep their loaded
            // values.
            Assert.True(xyz.HasChanged(false));
            Assert.Equal(1f, xyz.XValue);
            Assert.Equal(4.5f, xyz.YValue);
            Assert.Equal(-3f, xyz.ZValue);
        }

        [Fact]
        public void ImageSelectorShowsThePathWithoutMarkingAChange()
        {
            myimageselector selector = new myimageselector();
            selector.Stringvalue = "Images/wood.png";
            selector.PrepareControl();
            Assert.Equal("Images/wood.png", Child<TextBox>(selector).Text);
            Assert.False(selector.HasChanged(false));
        }

        [Fact]
        public void StyleSelectorTakesAStyleBeforeAnyoneListens()
        {
            mystyleselector selector = new mystyleselector();
            selector.selectDefaultStyle();
            // selectDefaultStyle picks style index 1 even though no handler is attached.
            Assert.Equal(1, selector.getCurrentStyleIndex());
        }
    }
}
