/*
 * Implements a dialog that creates a new material from a template. LoadEditor must run before the
 * form is shown. It picks a free path for the incoming material, fills the combo box with
 * templates read from the simple-controls XML file, and selects the first one. Each selection
 * reopens m_controls on that template's material, builds editing controls in pnlControls and
 * resizes the form to fit, and the preview box repaints through m_controls. Saving checks the
 * name, stores the template XML on the material and asks m_controls to clone it; closing the form
 * releases m_controls and the lookup handle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace RenraRen
{
    public partial class NewMaterialEditor : Form
    {
        /// <summary>
        /// Holds the material passed to LoadEditor. Its path and name are rewritten here, and the
        /// caller reads it back through Newmaterial.
        /// </summary>
        private materialitem m_newmaterial;
        private readxmlcontrols m_controls = new readxmlcontrols();
        /// <summary>
        /// Handle from LWHelper.LAOpen, which stays 0 until suggestaname opens it. The save check
        /// reuses it, and MaterialEditor_FormClosed hands it to LAClose.
        /// </summary>
        private int m_findhandle;
        private ErrorProvider ControlErrorProvider = new ErrorProvider();
        /// <summary>
        /// Caps how far the form can be enlarged, recomputed on every resize. On each axis where
        /// pnlControls shows a scroll bar, the cap is the current size plus 100; otherwise it is
        /// the current size. For example, a 400-pixel-wide form with a horizontal scroll bar may
        /// grow to 500, but without one it cannot grow wider.
        /// </summary>
        private void NewMaterialEditor_Resize(object sender, EventArgs e)
        {
            int w = 0, h = 0;
            if (pnlControls.HorizontalScroll.Visible == false)
            {
                w = Size.Width;
            }

            if (pnlControls.VerticalScroll.Visible == false)
            {
                h = Size.Height;
            }

            if (w == 0)
            {
                w = Size.Width + 100;
            }

            if (h == 0)
            {
                h = Size.Height + 100;
            }

            MaximumSize = new Size(w, h);
        }


        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);
        }
        public NewMaterialEditor()
        {
            InitializeComponent();
            m_findhandle = 0;
            // Takes the designer size as the smallest size the form can be shrunk to.
            MinimumSize = Size;
            Resize += new EventHandler(NewMaterialEditor_Resize);
        }
        private void MaterialEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases both the preview state and the lookup handle, which is still 0 if
            // suggestaname never opened one.
            m_controls.Close();
            LWHelper.LAClose(m_findhandle);
        }

        public materialitem Newmaterial
        {
            get
            {
                return m_newmaterial;
            }
        }
        /// <summary>
        /// Finds a path that LWHelper does not yet know by appending a counter. The third
        /// '/'-separated piece opens the lookup handle: "//a/b" splits into "", "", "a", "b" and
        /// opens "a". Candidates run newpath, "newpath 1", "newpath 2" and so on up to "newpath
        /// 9997". A null result means the handle could not be opened or every one of those
        /// candidates exists.
        /// </summary>
        string suggestaname(string newpath)
        {
            char[] splitter = { '/' };
            string[] nitems = newpath.Split(splitter);

            if ( m_findhandle == 0 ){ m_findhandle = LWHelper.LAOpen(nitems[2], null); }
            if ( m_findhandle == 0 ){ return null; }

            IntPtr mat = IntPtr.Zero;
            int found = 1;
            string candidate = newpath;

            while (LWHelper.LAFindMaterial(m_findhandle, candidate, out mat))
            {
                candidate = newpath + " " + found.ToString();
                if (++found == 9999) { return null; }
            }

            return candidate;
        }
        /// <summary>
        /// Returns false if no free path is found, if the XML has no simplecontrols or material
        /// element, if either version is not 1.0.0, or if a material has no lwcfg element. Only the
        /// version failures show a message box.
        /// </summary>
        public bool LoadEditor(materialitem newmaterial)
        {
            boxPreview.Name = "renderview";
            m_newmaterial = newmaterial;

            string tempnewpath = suggestaname(m_newmaterial.Path);
            if (tempnewpath == null) { return false; }

            m_newmaterial.Path = tempnewpath;
            // The name box starts with the name taken from the suggested path.
            tbName.Text = m_newmaterial.GetName();
            XmlReaderSettings settings = new XmlReaderSettings();
            // Fragment conformance lets the same settings read both the file and each material's
            // outer XML on its own.
            settings.ConformanceLevel = System.Xml.ConformanceLevel.Fragment;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;

            // The file is read whole, so no handle on it stays open.
            XmlReader reader = XmlReader.Create(new StringReader(File.ReadAllText(Globals.SIMPLECTRL)), settings);

            if (reader.ReadToFollowing("simplecontrols") == false) { return false; }
            string version = reader.GetAttribute("version");
            if (version != "1.0.0")
            {
                MessageBox.Show("Wrong version of simplecontrols.xml", "New Material", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (reader.ReadToFollowing("material") == true)
            {
                do
                {
                    version = reader.GetAttribute("version");
                    if (version != "1.0.0")
                    {
                        string message = "Found an unsupported version of material template: " + version;
                        MessageBox.Show(message, "New Material", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    string name = reader.GetAttribute("name");
                    string materialid = reader.GetAttribute("id");
                    // ReadOuterXml returns the whole material element and moves the reader onto
                    // the following sibling, whose name the loop condition then tests.
                    string content = reader.ReadOuterXml();

                    XmlReader entryreader = XmlReader.Create(new StringReader(content), settings);
                    if (entryreader.ReadToFollowing("lwcfg") == false) { return false; }

                    string entryfile = entryreader.GetAttribute("file");
                    // Appends the path attribute directly to the file attribute. For example, LWA
                    // "lib", file "x.cfg" and path "/m" give "//lib\x.cfg/m".
                    string entrypath = "//" + Globals.LWA + "\\" + entryfile + entryreader.GetAttribute("path");
                    templateitem newitem = new templateitem(name, content,new materialitem(0,entrypath,materialid));
                    cbMaterials.Items.Add(newitem);
                } while (reader.Name == "material");
            }
            else
            {
                return false;
            }

            // The handler is attached only after the list is filled, so adding items loads
            // nothing. Selecting index 0 then loads the first template once.
            cbMaterials.SelectedIndexChanged += new EventHandler(cbMaterials_SelectedIndexChanged);
            if ( cbMaterials.Items.Count > 0 ) { cbMaterials.SelectedIndex = 0; }
            return true;
        }

        /// <summary>
        /// Rejects a blank trimmed name and any name that fails Validations, which shows its own
        /// message. It then sets the trimmed name and refuses a path LWHelper already finds. Next
        /// it passes the panel values to m_controls and clones the material with the selected
        /// template's XML. The dialog closes with OK only when Clone succeeds.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (tbName.Text.Trim().Length == 0)
            {
                MessageBox.Show(strings.ENTMAT,strings.SAVEMAT,MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbName.Focus();
                return;
            }
            if (!Validations.validateMaterialName(tbName.Text))
            {
                tbName.Focus();
                return;
            }


            m_newmaterial.SetName(tbName.Text.Trim());

            IntPtr temp = IntPtr.Zero;
            if (LWHelper.LAFindMaterial(m_findhandle,m_newmaterial.Path,out temp))
            {
                MessageBox.Show(strings.MATEXIST,strings.SAVEMAT,MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbName.Focus();
                return;
            }

            m_controls.Update(pnlControls);
            templateitem newitem = (templateitem)cbMaterials.SelectedItem;
            m_newmaterial.Templateid = newitem.Xml;
            if (m_controls.Clone(m_newmaterial.GetFile(), m_newmaterial.GetFolderPath(), m_newmaterial.GetName(), m_newmaterial.Templateid) == false)
            {
                MessageBox.Show(strings.ERRSAVE, strings.SAVEMAT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();

        }
        /// <summary>
        /// Closes whatever m_controls had open and reopens it on the chosen template's material,
        /// drawing into boxPreview's window handle. The panel is then rebuilt from the template
        /// XML. PopulateControls gets a 650x800 starting size and a 100x100 minimum, and the size
        /// it leaves in initial becomes the form size.
        /// </summary>
        private void cbMaterials_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ConformanceLevel = System.Xml.ConformanceLevel.Fragment;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;

            templateitem newitem = (templateitem)cbMaterials.SelectedItem;

            m_controls.Close();
            if (m_controls.Open(newitem.Material.Path, boxPreview.Handle) == true)
            {
                XmlReader entryreader = XmlReader.Create(new StringReader(newitem.Xml), settings);
                Size initial = new Size(650, 800);
                Size minimum = new Size( 100,100 );
                m_controls.PopulateControls(entryreader, pnlControls, minimum, ref initial);
                Size = initial;
                // Refresh raises Paint, which passes the panel values on and redraws the preview.
                boxPreview.Refresh();
            }
            else
            {
                MessageBox.Show("Failed to load " + newitem.Material.Path, "New Material", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Clicking the preview runs the same update-and-paint steps as boxPreview_Paint.
        /// </summary>
        private void boxPreview_Click(object sender, EventArgs e)
        {
            m_controls.Update(pnlControls);
            m_controls.Paint();
        }

        private void NewMaterialEditor_Load(object sender, EventArgs e)
        {
            tbName.Validating += new System.ComponentModel.CancelEventHandler(this.tbName_Validating);
        }


        /// <summary>
        /// Combo box entry that keeps a template's display name, its whole material element XML and
        /// a material built from its lwcfg path. ToString supplies the text the combo box shows.
        /// </summary>
        public class templateitem
        {
            string m_name;
            string m_xml;
            materialitem m_material;
            public templateitem( string name, string xml, materialitem material)
            {
                m_name = name;
                m_xml = xml;
                m_material = material;
            }
            public string Xml { get { return m_xml; } }
            public override string ToString() { return m_name; }
            public materialitem Material { get { return m_material; } }
        }


        /// <summary>
        /// Runs the name check when focus leaves the name box, so its message boxes can appear
        /// before saving; the result is not used.
        /// </summary>
        private void tbName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Validations.validateMaterialName(tbName.Text);
        }

        private void boxPreview_Paint(object sender, PaintEventArgs e)
        {
            m_controls.Update(pnlControls);
            m_controls.Paint();
        }
    }
}
