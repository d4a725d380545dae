/*
 * Checks the editor rules: which new-material names are refused, Simple edit of a material that
 * has no template, template controls that are reported and skipped, and how Update and Save write
 * changed values. Each expected message box is answered through Dialogs. A false
 * Dialogs.Unanswered afterwards shows that every answer was used. Saved materials are read back as
 * lines of parameter, datatype and value.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using mywidgets;
using Xunit;

namespace RenraRen.Tests
{
    public class EditorRulesTests
    {
        [Fact]
        public void NewMaterialRefusesEmptyOddReservedAndTakenNames()
        {
            using (Program program = new Program(false))
            using (NewMaterialEditor editor = new NewMaterialEditor())
            {
                // A material path is "//" followed by archive, folder and name, joined by '/'; the
                // new material starts with the placeholder name strings.NEWMAT.
                Assert.True(editor.LoadEditor(new materialitem(0, "//Archives\\lib.lwa/Plastics/" + strings.NEWMAT, "")));
                // In order: blank, with a hyphen, reserved, and already taken.
                foreach (string name in new[] { " ", "Red-Plastic", "Default", "Red Plastic" })
                {
                    editor.Controls["tbName"].Text = name;
                    // One answer is queued per attempt, so each refusal must show exactly one
                    // message box; a DialogResult of None means the editor stayed open.
                    Dialogs.Answer(Dialogs.Result(DialogResult.OK));
                    Program.Call(editor, "btnSave_Click");
                    Assert.Equal(DialogResult.None, editor.DialogResult);
                }
                Assert.False(Dialogs.Unanswered());

                editor.Controls["tbName"].Text = "Green Plastic";
                // An acceptable name saves with no message box and creates the file under
                // lib.lwa/Plastics.
                Program.Call(editor, "btnSave_Click");
                Assert.Equal(DialogResult.OK, editor.DialogResult);
                Assert.True(File.Exists(program.Material("lib.lwa/Plastics/Green Plastic")));
            }
        }

        [Fact]
        public void SimpleEditOfAMaterialWithoutTemplateSendsToEditFull()
        {
            using (Program program = new Program(false))
            {
                int session = LWHelper.LAOpen("Archives\\session.lwa", null);
                materialitem builtin = new materialitem(session, "//Archives\\session.lwa/Model materials/default", "");
                Dialogs.Answer(Dialogs.Result(DialogResult.OK));
                // Abort is the result that hands the material on to Edit Full; the one message box
                // shown before it is answered OK.
                Assert.Equal(DialogResult.Abort, builtin.EditSimple());
            }
        }

        static Panel Populate(readxmlcontrols controls, string material, string template)
        {
            Panel panel = new Panel();
            Assert.True(controls.Open("//Archives\\templates.lwa/Templates/" + material, panel.Handle));
            Size size = new Size(650, 800);
            Assert.True(controls.PopulateControls(XmlReader.Create(new StringReader(template)), panel, new Size(100, 100), ref size));
            return panel;
        }

        static string Template(string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Globals.SIMPLECTRL);
            // The name goes into the XPath between single quotes, so it must not contain one.
            return doc.SelectSingleNode("//material[@name='" + name + "']").OuterXml;
        }

        [Fact]
        public void ControlsOfUnknownTypeOrWithoutParameterAreReportedAndSkipped()
        {
            using (new Program(false))
            {
                readxmlcontrols controls = new readxmlcontrols();
                // Two answers, one for the unknown "knob" type (A) and one for slider B, which has
                // no parameter.
                Dialogs.Answer(Dialogs.Result(DialogResult.OK), Dialogs.Result(DialogResult.OK));
                Panel panel = Populate(controls, "Plastic", "<material>"
                    + "<control type=\"knob\" label=\"A\"><lw parameter=\"2\" datatype=\"float\" /></control>"
                    + "<control type=\"slider\" label=\"B\"><lw datatype=\"float\" min=\"0\" max=\"1\" step=\"0.1\" /></control>"
                    + "<control type=\"slider\" label=\"C\" enabled=\"false\"><lw parameter=\"2\" datatype=\"float\" min=\"0\" max=\"1\" step=\"0.1\" /></control>"
                    + "<control type=\"slider\" label=\"D\"><lw parameter=\"2\" datatype=\"float\" min=\"0\" max=\"1\" step=\"0.1\" /></control>"
                    + "</material>");
                Assert.False(Dialogs.Unanswered());
                // C is disabled and leaves no control, so only D remains; it shows the stored
                // value 0.5 of parameter 2.
                Assert.Equal(0.5m, ((myslider)panel.Controls.Cast<Control>().Single()).Decimalvalue);
                controls.Close();
            }
        }

        [Fact]
        public void UpdateSendsEachChangedValueByItsDatatype()
        {
            using (Program program = new Program(false))
            {
                readxmlcontrols controls = new readxmlcontrols();
                Panel panel = Populate(controls, "Plastic", Template("Plastic"));
                ((CheckBox)panel.Controls.OfType<mycheckbox>().Single().Controls["cb1"]).Checked = false;
                ((ComboBox)panel.Controls.OfType<mydropdown>().Single().Controls["cbCombo"]).SelectedIndex = 2;
                // Only parameters 3 and 4 changed: the cleared checkbox is written as "bool 0",
                // and the dropdown's third entry is written as "int 2".
                Assert.True(controls.Update(panel));
                Assert.True(controls.Save());
                controls.Close();
                string[] plastic = File.ReadAllLines(program.Material("templates.lwa/Templates/Plastic"));
                Assert.Equal(new[] { "1 rgb 0.7 0.7 0.7", "2 float 0.5", "3 bool 0", "4 int 2" }, plastic.Take(4));

                // The same readxmlcontrols object is reused after Close for a second material.
                panel = Populate(controls, "Textured", Template("Textured"));
                // Setting Stringvalue directly marks the change without the browse dialog, and the
                // space in the path survives after "7 string ".
                panel.Controls.OfType<myimageselector>().Single().Stringvalue = "Images/stone tiles.png";
                ((NumericUpDown)panel.Controls.OfType<myslider>().Single().Controls["nud"]).Value = 9;
                ((NumericUpDown)panel.Controls.OfType<myxyz>().Single().Z.Controls["nud"]).Value = -3;
                controls.Update(panel);
                controls.Save();
                controls.Close();
                string[] textured = File.ReadAllLines(program.Material("templates.lwa/Templates/Textured"));
                // Only Z was moved, so X and Y stay 0 in "9 xyz 0 0 -3".
                Assert.Equal(new[] { "7 string Images/stone tiles.png", "8 int 9", "9 xyz 0 0 -3" }, textured.Take(3));
            }
        }
    }
}
