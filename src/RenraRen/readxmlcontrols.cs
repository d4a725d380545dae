using System;
using System.Xml;
using mywidgets;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;

namespace RenraRen
{
    /// <summary>
    /// Holds one native preview handle at a time and builds settings controls that read and write
    /// its parameters.
    /// </summary>
    class readxmlcontrols
    {
        /// <summary>
        /// Preview handle for LightWave Helper DLL.
        /// </summary>
        private int m_PreviewHandle;

       /// <summary>
        /// Constructor. 
        /// </summary>
        public readxmlcontrols()
        {
            // Zero means no preview is open; every native call below passes this handle.
            m_PreviewHandle = 0;
        }



     /// <summary>
       /// Get LightWave Helper Handle.
       /// </summary>
        public int LWHelperHandle
        {
            get { return m_PreviewHandle; }
        }

        /// <summary>
        /// Open LightWave model file in LightWave Preview
        /// </summary>
        /// <param name="path">
        /// Internal file path relative to LightWave Content Directory.
        /// </param>
        /// <param name="windowhandle">
        /// Window Handle of panel to display Lightwave-Model File.
        /// </param>
        public bool Open(string path, IntPtr windowhandle)
        {
            // Only one preview per instance; Close must be called before opening another.
            if (m_PreviewHandle != 0)
            {
                // Another preview is already open.
                return false;
            }

            // The third slash-separated segment is passed as the model name, so path needs at
            // least three segments or the index throws.
            string[] filepath = path.Split('/');


            // Open model file in LightWave Preview.
            m_PreviewHandle = LWHelper.MEOpen(Globals.LGA+"\\geometry.lga", filepath[2], path, windowhandle);

            // A zero handle from the native open counts as failure and leaves the instance closed.
            return (m_PreviewHandle != 0);
        }

        /// <summary>
        /// Close LightWave model file that is being previewed.
        /// </summary>
        public void Close()
        {
            if (m_PreviewHandle != 0)
            {
                LWHelper.MEClose(m_PreviewHandle);
                // Reset so a later Open is allowed and Close can safely be called twice.
                m_PreviewHandle = 0;
            }
        }


        /// <summary>
        /// Reads the Template Control XML file.
        /// </summary>
        public bool PopulateControls(XmlReader reader, Panel panel,Size mins,ref Size s)
        {
            // Clear existing controls from Control Panel.
            panel.Controls.Clear();

            // Each control element is read in turn; a failed control shows a message and is
            // skipped, but reading continues.
            while (reader.ReadToFollowing("control"))
            {

                // Populate any controls found onto the panel.
                ReadControl(reader, panel);
            }
            // Starts from the minimum size so the result never shrinks below mins before the 80
            // pixel margin.
            int w = mins.Width;
            int h = mins.Height ;

            foreach (Control ctrl in panel.Controls)
            {
                if (ctrl.Right > w)
                    w= ctrl.Right;

                if (ctrl.Bottom > h)
                    h = ctrl.Bottom;
            }

            // Example: rightmost control at 500 gives w 580; s.Width only shrinks to it, never
            // grows.
            w += 80;
            if (w < s.Width)
                s.Width = w;

            // Height adds the panel's offset in its parent plus an 80 pixel margin.
            h = h + panel.Top + 80;

            // Extra 20 pixels leave room for a visible horizontal scroll bar.
            if (panel.HorizontalScroll.Visible)
                h = h + 20;

            // s is only ever reduced, so the caller's value acts as an upper bound.
            if (h < s.Height)
            s.Height = h;

            // An empty panel, from no elements or all disabled or failing, reports false.
            if (panel.Controls.Count == 0)
                return false;

            
            return true;
        }

        /// <summary>
        /// Reads and validates a Slider control.
        /// </summary>
        /// <param name="reader">
        /// XML Reader node for Control to be populated.
        /// </param>
        /// <param name="ctrl">
        /// Control group to be populated.
        /// </param>
        bool ReadSlider(XmlReader reader, myslider ctrl)
        {
            // Get Attribute [Label] from Control settings. 
            ctrl.Label = reader.GetAttribute("label");

            // Read lightwave settings for Control.
            if (!reader.ReadToDescendant("lw"))
                return false;

            // Get Attribute [parameter] from Control settings.
            string p = reader.GetAttribute("parameter");
            // A missing parameter attribute rejects the control; a non-numeric one throws, and
            // ReadControl catches it.
            if (p == null)
                return false;
            // The parameter number is the key for every later read and write of this setting in
            // the preview.
            ctrl.Parameter = Int32.Parse(p);
            // Assign data type to Control.
            ctrl.Datatype = reader.GetAttribute("datatype");

            // Check if control is a valid type (float, int).
            switch (ctrl.Datatype)
            {
                // Float values get two decimal places, so a preview value of 1.234 is shown as
                // 1.23.
                case "float":
                    // Set Max number of decimal places for control.
                    ctrl.DecimalPlaces = 2;
                    // Initialize float value to hold Lightwave setting.
                    float f = 0;
                    // Retrieve current setting for control from Lightwave preview.
                    LWHelper.MEGetFloat(m_PreviewHandle, ctrl.Parameter, out f);
                    // Assign setting retrieved from preview to control group.
                    ctrl.Decimalvalue = (decimal)f;
                    // The result of the native read is ignored; on failure the value stays 0.
                    break;
                // Integer settings show no decimals.
                case "int":
                    // Set Max number of decimal places for control.
                    ctrl.DecimalPlaces = 0;
                    // Initialize integer value to hold Lightwave setting.
                    int intval = 0;
                    // Retrieve current setting for control from Lightwave preview.
                    LWHelper.MEGetInt(m_PreviewHandle, ctrl.Parameter, out intval);
                    // Assign setting retrieved from preview to control group.
                    ctrl.Decimalvalue = intval;
                    break;
                // Any other datatype rejects the control before min, max and step are read.
                default:
                    // Not a valid type, exit.
                    return false;
            }

            // Get Attribute [min] get Control settings and convert to decimal for group.
            ctrl.Min = Decimal.Parse(reader.GetAttribute("min"), CultureInfo.InvariantCulture.NumberFormat);

            // Get Attribute [max] get Control settings and convert to decimal for group.
            ctrl.Max = Decimal.Parse(reader.GetAttribute("max"), CultureInfo.InvariantCulture.NumberFormat);

            // Get Attribute [step] get Control settings and convert to decimal for group.
            ctrl.Step = Decimal.Parse(reader.GetAttribute("step"), CultureInfo.InvariantCulture.NumberFormat);

           

            // Signal: All fine, this is a valid control.
            return true;
        }




        /// <summary>
        /// Same as ReadSlider, except that min and max may be left out.
        /// </summary>
        bool ReadInfiniteSlider(XmlReader reader, myinfiniteslider ctrl)
        {
            // Get Attribute [Label] from Control settings. 
            ctrl.Label = reader.GetAttribute("label");

            // Read lightwave settings for Control.
            if (!reader.ReadToDescendant("lw"))
                return false;

            // Get Attribute [parameter] from Control settings.
            string p = reader.GetAttribute("parameter");
            if (p == null)
                return false;
            // The parameter is parsed after the null check; a non-numeric value throws and
            // ReadControl catches it.
            ctrl.Parameter = Int32.Parse(p);
            // Assign data type to Control.
            ctrl.Datatype = reader.GetAttribute("datatype");

            // Check if control is a valid type (float, int).
            switch (ctrl.Datatype)
            {
                case "float":
                    // Set Max number of decimal places for control.
                    ctrl.DecimalPlaces = 2;
                    // Initialize float value to hold Lightwave setting.
                    float f = 0;
                    // Retrieve current setting for control from Lightwave preview.
                    LWHelper.MEGetFloat(m_PreviewHandle, ctrl.Parameter, out f);
                    // Assign setting retrieved from preview to control group.
                    ctrl.Decimalvalue = (decimal)f;
                    break;
                case "int":
                    // Set Max number of decimal places for control.
                    ctrl.DecimalPlaces = 0;
                    // Initialize integer value to hold Lightwave setting.
                    int intval = 0;
                    // Retrieve current setting for control from Lightwave preview.
                    LWHelper.MEGetInt(m_PreviewHandle, ctrl.Parameter, out intval);
                    // Assign setting retrieved from preview to control group.
                    ctrl.Decimalvalue = intval;
                    break;
                default:
                    // Unlike ReadSlider, an unknown datatype shows its own message here before
                    // ReadControl shows a second one.
                    MessageBox.Show("invalid datatype","ReadInfiniteSlider");
                    // Not a valid type, exit.
                    return false;
            }

            // Read first so a missing bound can be skipped instead of making Decimal.Parse throw.
            string minstring = reader.GetAttribute("min");
            string maxstring = reader.GetAttribute("max");

            // Get Attribute [min] get Control settings and convert to decimal for group.
            if (minstring != null)
            {
                // InvariantCulture means the XML always uses a dot as the decimal separator,
                // whatever the system locale.
                ctrl.Min = Decimal.Parse(reader.GetAttribute("min"), CultureInfo.InvariantCulture.NumberFormat);
            }
            // Get Attribute [max] get Control settings and convert to decimal for group.
            if    (maxstring != null)
            {
                 // A missing max keeps whatever default the control already has.
                 ctrl.Max = Decimal.Parse(reader.GetAttribute("max"), CultureInfo.InvariantCulture.NumberFormat);
            }

                // Get Attribute [step] get Control settings and convert to decimal for group.
                ctrl.Step = Decimal.Parse(reader.GetAttribute("step"), CultureInfo.InvariantCulture.NumberFormat);



           

            // Signal: All fine, this is a valid control.
            return true;
        }



        /// <summary>
        /// List items are read from the control element itself, before moving down to its lw child.
        /// </summary>
        bool ReadDropdown(XmlReader reader, mydropdown ctrl)
        {
            // Get Attribute [Label] from Control settings. 
            ctrl.Label = reader.GetAttribute("label");

            // Iterate all child nodes that contain "item#" attribute.
            int i = 0;
            // After the loop, i is one past the last item found, or 999 if the limit was reached.
            string txt;
            // Items must be numbered item1, item2, … without gaps; the first missing number ends
            // the list.
            do
            {
                // Get Attribute [item#] get Control settings.
                txt = reader.GetAttribute(String.Format("item{0}", ++i));
                // Stops at the first missing number, so with item1 and item2 present, i ends at 3.
                if (txt == null)
                    break;

                // Add dropdown list item to Control setting.
                ctrl.Listitems.Add(txt);
              
            } while (i < 999);

            // Read lightwave settings for Control.
            if (!reader.ReadToDescendant("lw"))
                return false;

            // Assign data type to Control.
            ctrl.Datatype = reader.GetAttribute("datatype");

            // Get Attribute [parameter] from Control settings.
            string p = reader.GetAttribute("parameter");
            // Without a parameter the dropdown cannot be linked to the preview, so it is rejected.
            if (p == null)
                return false;
            // The parameter is parsed after the null check; a non-numeric value throws and
            // ReadControl catches it.
            ctrl.Parameter = Int32.Parse(p);

            // Iterate each dropdown item up to parent control item count.
            for (int v = 0; v < i; v++)
            {
                // Get Attribute [value#] from Control settings.
                string val = reader.GetAttribute(String.Format("value{0}", v + 1));
                // value1… are read from the lw element and pair by position with item1…; fewer
                // values than items leaves the lists uneven.
                if (val == null)
                    break;

                // Assign value to dropdown list item with same ID.
                ctrl.Listvalues.Add(Decimal.Parse(val, CultureInfo.InvariantCulture.NumberFormat));
            }



            // Check if control is a valid data type (float, int).
            switch (ctrl.Datatype)
            {
                // Unlike the sliders, a failed native read leaves Decimalvalue untouched instead
                // of setting 0.
                case "float":
                    // Initialize float value to hold Lightwave setting.
                    float flt;
                    // Retrieve current setting for control from Lightwave preview.
                    if (!LWHelper.MEGetFloat(m_PreviewHandle, ctrl.Parameter, out flt))
                        break;
                    // Assign setting retrieved from preview to control group.
                    ctrl.Decimalvalue = Convert.ToDecimal(flt);
                    break;
                // Int dropdowns handle a failed read the same way, leaving the value unchanged.
                case "int":
                    // Initialize integer value to hold Lightwave setting.
                    int intval;
                    // Retrieve current setting for control from Lightwave preview.
                    if (!LWHelper.MEGetInt(m_PreviewHandle, ctrl.Parameter, out intval))
                        break;
                    // Assign setting retrieved from preview to control group.
                    ctrl.Decimalvalue = Convert.ToDecimal(intval);
                    break;
                // Any other datatype rejects the control, even though the items were already
                // added.
                default:
                    // Not a valid type, exit.
                    return false;
            }
            return true;
        }


        /// <summary>
        /// The datatype is taken from the XML as written; Update only sends colours when it is
        /// "rgb".
        /// </summary>
        bool ReadColor(XmlReader reader, mycolorpicker ctrl)
        {
            // Get Attribute [Label] from Control settings. 
            ctrl.Label = reader.GetAttribute("label");

            // Read Lightwave settings for Control.
            if (!reader.ReadToDescendant("lw"))
                return false;

            // Assign data type to Control.
            ctrl.Datatype = reader.GetAttribute("datatype");

            // Get Attribute [parameter] from Control settings.
            string p = reader.GetAttribute("parameter");
            // A missing parameter rejects the colour control.
            if (p == null)
                return false;
            // The parameter is parsed after the null check; a non-numeric value throws and
            // ReadControl catches it.
            ctrl.Parameter = Int32.Parse(p);

            // Save array of RGB.
            float r, g, b;
            // Retrieve current setting for control from Lightwave preview.
            if (LWHelper.MEGetRGB(m_PreviewHandle, ctrl.Parameter, out r, out g, out b))
            {
                // Assign setting retrieved from preview to control group.
                if (!float.IsNaN(r))
                    ctrl.RValue = r;
                // Each channel is checked for NaN separately, so one bad channel keeps its default
                // and the others still load.
                if (!float.IsNaN(g))
                    ctrl.GValue = g;
                // The blue channel is kept at its default when the native read returns NaN.
                if (!float.IsNaN(b))
                    ctrl.BValue = b;
            }

            // Signal: All fine, this is a valid control.
            return true;
        }

        /// <summary>
        /// Update sends checkbox values only for datatype "bool"; any other string is accepted here
        /// but never sent.
        /// </summary>
        bool ReadCheckbox(XmlReader reader, mycheckbox ctrl)
        {
            // Get Attribute [Label] from Control settings. 
            ctrl.Label = reader.GetAttribute("label");

            // Read Lightwave settings for Control.
            if (!reader.ReadToDescendant("lw"))
                return false;

            // Assign data type to Control.
            ctrl.Datatype = reader.GetAttribute("datatype");

            // Get Attribute [parameter] from Control settings.
            string p = reader.GetAttribute("parameter");
            // A missing parameter rejects the checkbox.
            if (p == null)
                return false;
            // The parameter is parsed after the null check; a non-numeric value throws and
            // ReadControl catches it.
            ctrl.Parameter = Int32.Parse(p);

            
                // Initialize integer value to hold Lightwave setting.
                int value=0;
                // Retrieve current setting for control from Lightwave preview.
                if (LWHelper.MEGetBOOL(m_PreviewHandle, ctrl.Parameter, out value))
                    // Assign setting retrieved from preview to control group.
                    ctrl.Decimalvalue = Convert.ToDecimal(value);

            // Signal: All fine, this is a valid control.
            return true;
        }

        /// <summary>
        /// The string comes back as native memory that this method converts and then releases.
        /// </summary>
        bool ReadImageSelector(XmlReader reader, myimageselector ctrl)
        {
            // Get Attribute [Label] from Control settings. 
            ctrl.Label = reader.GetAttribute("label");

            // Read Lightwave settings for Control.
            if (!reader.ReadToDescendant("lw"))
                return false;

            // Assign data type to Control.
            ctrl.Datatype = reader.GetAttribute("datatype");

            // Get Attribute [parameter] from Control settings.
            string p = reader.GetAttribute("parameter");
            // A missing parameter rejects the image selector.
            if (p == null)
                return false;
            // The parameter is parsed after the null check; a non-numeric value throws and
            // ReadControl catches it.
            ctrl.Parameter = Int32.Parse(p);


            // Initialize value to hold Lightwave setting.
            IntPtr value;
            // Retrieve current setting for control from Lightwave preview.
            LWHelper.MEGetString(m_PreviewHandle, ctrl.Parameter, out value);

            // Convert to string.
            ctrl.Stringvalue = Marshal.PtrToStringAnsi(value);

            // Destroy used memory.
            Marshal.FreeBSTR(value);


     
            // Signal: All fine, this is a valid control.
            return true;
        }


        /// <summary>
        /// The vector or point datatypes chosen here decide which native setter Update uses later.
        /// </summary>
        bool ReadXYZ(XmlReader reader, myxyz ctrl)
        {
            // Get Attribute [Label] from Control settings. 
            ctrl.Label = reader.GetAttribute("label");

            // Read Lightwave settings for Control.
            if (!reader.ReadToDescendant("lw"))
                return false;

            // Get Attribute [parameter] from Control settings.
            string p = reader.GetAttribute("parameter");
            // A missing parameter rejects the XYZ control.
            if (p == null)
                return false;
            // The parameter is parsed after the null check; a non-numeric value throws and
            // ReadControl catches it.
            ctrl.Parameter = Int32.Parse(p);

            // Assign data type to Control.
            ctrl.Datatype = reader.GetAttribute("datatype");

            // Check if control is a valid type (float, integer).
            switch (ctrl.Datatype)
            {
                // Vector and point types share the same display setup; they differ only in how
                // Update sends them.
                case "xyzfloatvector":
                // Plain float points get two decimal places.
                case "xyzfloat":
                    // Set Max number of decimal places for control.
                    ctrl.X.DecimalPlaces = 2;
                    // Y uses the same precision as X.
                    ctrl.Y.DecimalPlaces = 2;
                    // Z uses the same precision as X.
                    ctrl.Z.DecimalPlaces = 2;
                    // The float case is complete.
                    break;
                // Integer vectors show no decimals.
                case "xyzintvector":
                // Integer points show no decimals.
                case "xyzint":
                    // Set Max number of decimal places for control.
                    ctrl.X.DecimalPlaces = 0;
                    // Y uses the same precision as X.
                    ctrl.Y.DecimalPlaces = 0;
                    // Z uses the same precision as X.
                    ctrl.Z.DecimalPlaces = 0;
                    // The integer case is complete.
                    break;
                // Any other datatype rejects the control.
                default:
                    // Not a valid type, exit.
                    return false;
            }


            // Get Attribute [min] get Control settings and convert to decimal for group.
            ctrl.X.Min = Decimal.Parse(reader.GetAttribute("min"), CultureInfo.InvariantCulture.NumberFormat);
            // All three axes share one min attribute, and it is required; a missing value throws.
            ctrl.Y.Min = Decimal.Parse(reader.GetAttribute("min"), CultureInfo.InvariantCulture.NumberFormat);
            // Z shares the same min attribute.
            ctrl.Z.Min = Decimal.Parse(reader.GetAttribute("min"), CultureInfo.InvariantCulture.NumberFormat);

            // Get Attribute [max] get Control settings and convert to decimal for group.
            ctrl.X.Max = Decimal.Parse(reader.GetAttribute("max"), CultureInfo.InvariantCulture.NumberFormat);
            // All three axes share one max attribute, and it is required.
            ctrl.Y.Max = Decimal.Parse(reader.GetAttribute("max"), CultureInfo.InvariantCulture.NumberFormat);
            // Z shares the same max attribute.
            ctrl.Z.Max = Decimal.Parse(reader.GetAttribute("max"), CultureInfo.InvariantCulture.NumberFormat);

            // Get Attribute [step] get Control settings and convert to decimal for group.
            ctrl.X.Step = Decimal.Parse(reader.GetAttribute("step"), CultureInfo.InvariantCulture.NumberFormat);
            // All three axes share one step attribute, and it is required.
            ctrl.Y.Step = Decimal.Parse(reader.GetAttribute("step"), CultureInfo.InvariantCulture.NumberFormat);
            // Z shares the same step attribute.
            ctrl.Z.Step = Decimal.Parse(reader.GetAttribute("step"), CultureInfo.InvariantCulture.NumberFormat);

            // Initialize float value to hold Lightwave setting.
            float x = 0, y = 0, z = 0;

            // Retrieve current setting for control from Lightwave preview.
            
            if (LWHelper.MEGetXYZ(m_PreviewHandle, ctrl.Parameter, out x, out y, out z))
            {
                // Assign setting retrieved from preview to control group.
                ctrl.XValue = x;
                // The values are set only after a successful native read; otherwise the control
                // keeps its defaults.
                ctrl.YValue = y;
                // Z is set together with X and Y.
                ctrl.ZValue = z;
            }

            // Signal: All fine, this is a valid control.
            return true;
        }




        /// <summary>
        /// Reads and validates an XML Control node.
        /// </summary>
        /// <param name="reader">
        /// XML Reader.
        /// </param>
        /// <param name="panel">
        /// Panel on which to place and setup Controls.
        /// </param>
        bool ReadControl(XmlReader reader, Panel panel)
        {
            // Get Attribute [enabled] from Control settings.
            string val = reader.GetAttribute("enabled");
            // Skip unused controls.
            if (val == "false")
                return true;

            // Initialize Control object.
            basecontrol c = null;
            // Kept outside the try so the error message can report the parameter number.
            string strType = "";
            // Stays 0 in the error message if the failure happens before the parameter is read.
            int iID = 0;

            // Any failure, from a reader returning false or from a parse exception, ends up in the
            // catch and skips the control.
            try
            {
                // Get Attribute [type] from Control settings.
                strType = reader.GetAttribute("type");
                // A missing type attribute gives null and falls through to the default case.
                switch (strType)
                {
                    // Slider controls are built here.
                    case "slider":
                        // Create new control.
                        myslider slideCtrl = new myslider(); 
                        // Read settings into control and validate.
                       if (!ReadSlider(reader, slideCtrl))
                            throw new Exception("readslider");

                        // Taken right after a successful read, so a later failure still reports
                        // the correct number.
                        iID = slideCtrl.Parameter;

                        // Each control is prepared after its value was loaded, so that value does
                        // not count as a user change.
                        slideCtrl.PrepareControl();

                        // Kept in c, which is added to the panel after the try block.
                        c = slideCtrl;
                        break;
                    // Dropdown controls are built here.
                    case "dropdown":
                        // Create new control.
                        mydropdown dropCtrl = new mydropdown();
                        // Read settings into control and validate.
                        if (!ReadDropdown(reader, dropCtrl))
                            throw new Exception("ReadDropdown");

                        // Taken right after a successful read, for the error message.
                        iID = dropCtrl.Parameter;

                        // The loaded value does not count as a user change.
                        dropCtrl.PrepareControl();

                        // Kept in c for adding to the panel.
                        c = dropCtrl;
                        break;
                    // Colour controls are built here.
                    case "color":
                        // Create new control.
                        mycolorpicker colorCtrl = new mycolorpicker();
                        // Read settings into control and validate.
                        if (!ReadColor(reader, colorCtrl))
                            throw new Exception("ReadColor");

                        // Taken right after a successful read, for the error message.
                        iID = colorCtrl.Parameter;

                        // The loaded colour does not count as a user change.
                        colorCtrl.PrepareControl();

                        // Kept in c for adding to the panel.
                        c = colorCtrl;
                        break;
                    // XYZ controls are built here.
                    case "xyz":
                        // Create new control.
                         myxyz xyzCtrl = new myxyz();
                        // Read settings into control and validate.
                        if (!ReadXYZ(reader, xyzCtrl))
                            throw new Exception("ReadXYZ");

                        // Taken right after a successful read, for the error message.
                        iID = xyzCtrl.Parameter;

                        // The loaded values do not count as a user change.
                        xyzCtrl.PrepareControl();

                        // Kept in c for adding to the panel.
                        c = xyzCtrl;
                        break;
                    // Infinite slider controls are built here.
                    case "infiniteslider":
                        // Create new control.
                        myinfiniteslider infiniteslideCtrl = new myinfiniteslider();
                        // Read settings into control and validate.
                        if (!ReadInfiniteSlider(reader, infiniteslideCtrl))
                            throw new Exception("infiniteslider");

                        // Taken right after a successful read, for the error message.
                        iID = infiniteslideCtrl.Parameter;

                        // The loaded value does not count as a user change.
                        infiniteslideCtrl.PrepareControl();

                        // Kept in c for adding to the panel.
                        c = infiniteslideCtrl;
                        break;
                    // Checkbox controls are built here.
                    case "checkbox":
                        // Create new control.
                        mycheckbox boolCtrl = new mycheckbox();
                        // Read settings into control and validate.
                        if (!ReadCheckbox(reader, boolCtrl))
                            throw new Exception("checkbox");

                        // Taken right after a successful read, for the error message.
                        iID = boolCtrl.Parameter;

                        // The loaded state does not count as a user change.
                        boolCtrl.PrepareControl();

                        // Kept in c for adding to the panel.
                        c = boolCtrl;
                        break;
                    // Image selector controls are built here.
                    case "imageselector":
                        // Create new control.
                        myimageselector imageCtrl = new myimageselector();
                        // Read settings into control and validate.
                        if (!ReadImageSelector(reader, imageCtrl))
                            throw new Exception("imageselector");

                        // Taken right after a successful read, for the error message.
                        iID = imageCtrl.Parameter;

                        // The loaded path does not count as a user change.
                        imageCtrl.PrepareControl();

                        // Kept in c for adding to the panel.
                        c = imageCtrl;
                        break;
                    // An unknown or missing type reaches this case.
                    default:
                        // Reported with ID 0, because no parameter has been read yet.
                        throw new Exception("Unknown control type");
                }
            }
            catch (Exception e)
            {
                // Populate error string.
                string strErr = string.Format("Control error: {0}, ID:{1}", e.Message, iID);

                // Display error.
                MessageBox.Show(strErr);

                // A failed control is never added to the panel.
                return false;
            }

            // Add settings control to container control.
            panel.Controls.Add(c);

            // A disabled control also returns true but is never added.
            return true;
        }

        /// <summary>
        /// Clones XML line template to new location/name.
        /// </summary>
        /// <param name="destfile">
        /// Desination filename.
        /// </param>
        /// <param name="destfolder">
        /// Desination folder.
        /// </param>
        /// <param name="destname">
        /// Destination internal name.
        /// </param>
        /// <param name="templateid">
        /// Internal template ID.
        /// </param>
        public bool Clone(string destfile, string destfolder, string destname, string templateid)
        {
            // Clone.
            return LWHelper.MEClone(m_PreviewHandle, destfile, destfolder, destname, templateid);
        }

        /// <summary>
        /// Save XML line template.
        /// </summary>
        public bool Save()
        {
            // Save.
            return LWHelper.MESave(m_PreviewHandle);
        }

        /// <summary>
        /// Trigger paint event (MODELPAINT).
        /// </summary>
        public void Paint()
        {
            // Called even when no preview is open, with a handle of 0.
            LWHelper.MEPaint(m_PreviewHandle);
        }

        /// <summary>
        /// Update LightWave Preview for control Panel settings.
        /// </summary>
        /// <param name="panel">
        /// Panel containing all control settings.
        /// </param>
        public bool Update(Panel panel)
        {

            // Iterate all controls in panel.
            foreach (Control c in panel.Controls)
            {
                // Cast control into control type.
                basecontrol b = (basecontrol)c;

                // Check if control has changed.
                if (!b.HasChanged(false))
                    continue;

                // Determine datatype of control ( 'rgb', 'int', 'float', 'bool', 'string').
                if (b.Datatype == "rgb")
                {

                    // Only changed controls reach here; HasChanged(false) is assumed to clear the
                    // flag, so each change is sent once.
                    if (LWHelper.MESetRGB(m_PreviewHandle, b.Parameter, b.RValue, b.GValue, b.BValue))
                        continue;
                }
                else if (b.Datatype == "int")
                {
                    // Used for plain int parameters.
                    int val;

                    // The cast truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
                    val = (int)b.Decimalvalue; 

                    // The native call's result is ignored, unlike the rgb and float cases.
                    LWHelper.MESetInt(m_PreviewHandle, b.Parameter, val);

                }
                else if (b.Datatype == "float")
                {
                    // Convert to float. 
                    float val = (float)b.Decimalvalue;

                    // A failed set is ignored, the same as a successful one, so the method still
                    // returns true.
                    if (LWHelper.MESetFloat(m_PreviewHandle, b.Parameter, val))
                        continue;
                }
                else if (b.Datatype == "bool")
                {
                    // Zero and negative values are sent as 0; any positive value is sent as 1.
                    int val = 0;
                    // Matches the rule mycheckbox uses when it loads its state.
                    if (b.Decimalvalue > 0)
                        val = 1;

                    // Set parameter.
                    LWHelper.MESetBOOL(m_PreviewHandle, b.Parameter, val);
                }
                else if (b.Datatype == "string")
                {
                    // Set parameter.
                    LWHelper.MESetString(m_PreviewHandle, b.Parameter, b.Stringvalue);
                }
                else if (b.Datatype == "xyzfloat" || b.Datatype == "xyzint")
                {
                    // Set parameter.
                    LWHelper.MESetXYZPoint(m_PreviewHandle, b.Parameter, b.XValue, b.YValue, b.ZValue);
                }
                else if (b.Datatype == "xyzfloatvector" || b.Datatype == "xyzintvector")
                {
                    // Set parameter.
                    LWHelper.MESetXYZVector(m_PreviewHandle, b.Parameter, b.XValue, b.YValue, b.ZValue);
                }
            }

            // Signal all OK.
            return true;
        }
    }
}
