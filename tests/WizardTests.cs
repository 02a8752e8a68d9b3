/*
 * Each fact drives one wizard run through Run, with one step for each page that opens. The tests
 * reach pages through the navigation buttons named after them: Overview, Block Name, Input/Output
 * Count, Data Types, C Code and Block Menu. They set controls through their field names and end
 * with Finish or Cancel. The assertions check the replacement entries the run wrote, the pages and
 * disabled buttons met on the way, the overview text, the template files kept and the folders left
 * after a cancel.
 */
using Microsoft.VisualStudio.TemplateWizard;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static dllWiz20.Tests.Wizard;

namespace dllWiz20.Tests
{
    public class WizardTests
    {
        [Fact]
        public void RunStartsAtOverviewAndFinishFillsTheDefaults()
        {
            string page = null;
            // A single step records the first page shown and finishes at once, so every asserted
            // value below is a default.
            var d = Run(f => { page = f.GetType().Name + ": " + f.Text; Click(f, "Finish"); });

            Assert.Equal("PageOneInputForm: Pelrolia Embed DLL Wizard - MyBlock", page);
            Assert.Equal("myFunc", d["$IDC_BASE_NAME$"]);
            Assert.Equal("1", d["$IDC_INPUT_COUNT$"]);
            // The label-list format puts a newline and four spaces before each quoted name; with
            // one default output only "Out1" appears.
            Assert.Equal("\n    \"Out1\"", d["$CCODE_OUTPUT_LABEL_NAMES$"]);
            Assert.Equal("1", d["$IS_L1L2_MENU_NAME$"]);
            Assert.Equal("1", d["$IDC_NO_CUSTOM_DATA_TYPES$"]);
            Assert.Equal("1", d["$IDC_NO_CUSTOM_DIALOG$"]);
            Assert.Equal("1", d["$YES_BLOCK_NAME$"]);
        }

        [Fact]
        public void PagesOpenFromTheirButtonsAndFromPreviousAndNext()
        {
            // These are the navigation buttons; a page reports the ones that are disabled.
            var navigation = new[] { "< Previous", "Next >", "Overview", "Block Name", "Input/Output Count", "Data Types", "C Code", "Block Menu" };
            var visits = new List<string>();
            // Pressing in this order visits page 1, then 2, 6, 5, 4, 3, 2, 1, 5, 6, 2 and 3, where
            // Finish ends the run. Every page is reached both through its own button and through
            // Previous or Next.
            var steps = new[] { "Next >", "Block Menu", "< Previous", "Data Types", "Input/Output Count", "< Previous", "Overview", "C Code", "Next >", "Block Name", "Next >", "Finish" }
                .Select(press => (System.Action<Form>)(f =>
                {
                    // Expected below: each page disables its own button, page one also disables "<
                    // Previous", and page six also disables "Next >".
                    var disabled = f.Controls.Cast<Control>().Where(c => navigation.Contains(c.Text) && !c.Enabled).Select(c => c.Text);
                    visits.Add(f.GetType().Name + ": " + string.Join(", ", disabled) + ": " + f.Text);
                    Click(f, press);
                }));

            Run(steps.ToArray());

            Assert.Equal(new[]
            {
                "PageOneInputForm: < Previous, Overview",
                "PageTwoInputForm: Block Name",
                "PageSixInputForm: Next >, Block Menu",
                "PageFiveInputForm: C Code",
                "PageFourInputForm: Data Types",
                "PageThreeInputForm: Input/Output Count",
                "PageTwoInputForm: Block Name",
                "PageOneInputForm: < Previous, Overview",
                "PageFiveInputForm: C Code",
                "PageSixInputForm: Next >, Block Menu",
                "PageTwoInputForm: Block Name",
                "PageThreeInputForm: Input/Output Count",
            }.Select(v => v + ": Pelrolia Embed DLL Wizard - MyBlock"), visits);
        }

        [Fact]
        public void OverviewListsTheChoicesOfTheOtherPages()
        {
            var overviews = new List<string>();
            Run(
                f => Click(f, "Block Name"),
                f =>
                {
                    Type(f, "tboxBaseName", "addBlk", "tboxBlockName");
                    Type(f, "tboxBlockName", "Adder", "tboxBaseName");
                    Click(f, "Data Types");
                },
                f => { Click(f, "isboxDataTypes"); Click(f, "C Code"); },
                f => { Click(f, "isCCode"); Click(f, "Block Menu"); },
                f =>
                {
                    // The level-two menu box is emptied before the first overview; the expected
                    // menu line then shows only "My Blocks / My Block".
                    Field<TextBox>(f, "tboxMenuLevelTwo").Text = "";
                    Click(f, "isCustomDialog");
                    Click(f, "Overview");
                },
                f => { overviews.Add(Field<Label>(f, "labelOverview").Text); Click(f, "C Code"); },
                f => { Click(f, "isCCode"); Click(f, "Overview"); },
                f => { overviews.Add(Field<Label>(f, "labelOverview").Text); Click(f, "Finish"); });

            Assert.Contains(
                " • Base Function Name: addBlk\n" +
                " • Block Name: Adder\n" +
                " • 1 input(s) / 1 output(s)  (with custom data types)\n" +
                " • Block generates C code\n" +
                " • Menu: My Blocks / My Block\n" +
                " • Include custom MFC dialog\n", overviews[0]);
            Assert.Contains(" • Block does not generate C code\n", overviews[1]);
        }

        [Fact]
        public void BlockNamePageEditsTheBaseAndBlockNames()
        {
            var d = Run(
                f => Click(f, "Block Name"),
                f =>
                {
                    Type(f, "tboxBaseName", "addBlk", "tboxBlockName");
                    Type(f, "tboxBlockName", "Adder", "tboxBaseName");
                    Click(f, "Finish");
                });

            Assert.Equal("addBlk", d["$IDC_BASE_NAME$"]);
            Assert.Equal("Adder", d["$IDC_BLOCK_NAME$"]);
            Assert.Equal("1", d["$YES_BLOCK_NAME$"]);
            Assert.False(d.ContainsKey("$NO_BLOCK_NAME$"));
        }

        [Fact]
        public void InputOutputPageAddsDeletesMovesAndRenamesLabels()
        {
            // The input list is traced from In1: New twice gives In1, In2, In3; Up on In3 gives
            // In1, In3, In2; Down on In1 gives In3, In1, In2; Delete on In1 leaves In3, In2; and
            // the rename gives In3 and gain.
            var d = Run(
                f => Click(f, "Input/Output Count"),
                f =>
                {
                    var inputs = Field<ListView>(f, "listInput");
                    Click(f, "btnInputNew");
                    Click(f, "btnInputNew");
                    inputs.Items[2].Selected = true;
                    Click(f, "btnInputUp");
                    inputs.Items[0].Selected = true;
                    Click(f, "btnInputDown");
                    inputs.Items[1].Selected = true;
                    Click(f, "btnInputDel");
                    inputs.Items[1].Text = "gain";
                    Click(f, "btnOutputNew");
                    Field<ListView>(f, "listOutput").Items[0].Text = "sum";
                    Click(f, "Finish");
                });

            Assert.Equal("2", d["$IDC_INPUT_COUNT$"]);
            // One list puts a comma after every quoted name. The C-code list instead starts each
            // name on a new indented line and puts its comma before every name but the first.
            Assert.Equal("\"In3\",\"gain\",", d["$INPUT_LABEL_NAMES$"]);
            Assert.Equal("1", d["$GENERATE_INPUT_LABEL_NAMES$"]);
            Assert.Equal("\n    \"In3\"\n    ,\"gain\"", d["$CCODE_INPUT_LABEL_NAMES$"]);
            Assert.Equal("2", d["$IDC_OUTPUT_COUNT$"]);
            // Outputs start with Out1; New adds Out2 and the first is renamed, which gives sum and
            // Out2.
            Assert.Equal("\"sum\",\"Out2\",", d["$OUTPUT_LABEL_NAMES$"]);
            Assert.Equal("1", d["$GENERATE_OUTPUT_LABEL_NAMES$"]);
            Assert.Equal("\n    \"sum\"\n    ,\"Out2\"", d["$CCODE_OUTPUT_LABEL_NAMES$"]);
        }

        [Fact]
        public void DataTypesPageDescribesEachPin()
        {
            var d = Run(
                f => Click(f, "Input/Output Count"),
                f => { Click(f, "btnInputNew"); Click(f, "Data Types"); },
                f =>
                {
                    Click(f, "isboxDataTypes");
                    Field<ComboBox>(f, "cbInputType").SelectedItem = "MATRIX";
                    Field<NumericUpDown>(f, "textInputOne").Value = 3;
                    Field<NumericUpDown>(f, "textInputTwo").Value = 4;
                    var pins = Field<ComboBox>(f, "cbInput");
                    // The pin list is focused before its index changes, as with Type, so that the
                    // second type choice applies to pin 1 (In2) rather than pin 0.
                    pins.Focus();
                    pins.SelectedIndex = 1;
                    Field<ComboBox>(f, "cbInputType").SelectedItem = "double";
                    Field<ComboBox>(f, "cbOutputType").SelectedItem = "char";
                    Click(f, "Finish");
                });

            Assert.Equal("1", d["$IDC_ALLOW_CUSTOM_DATA_TYPES$"]);
            // Pin 0 set to MATRIX with 3 by 4 gives {11,3,4} here and "{ T_MAT_DOUBLE, 3, 4 }" in
            // the combined list. Pin 1 set to double gives {1,1,16}.
            Assert.Equal("{11,3,4}", d["$IN_ARG_DESCR0$"]);
            Assert.Equal("{1,1,16}", d["$IN_ARG_DESCR1$"]);
            Assert.Equal("\n    { T_MAT_DOUBLE, 3, 4 }\n    ,{ T_DOUBLE, 1, 16 }", d["$IN_ARG_DESCR$"]);
            Assert.Equal("\n    { T_CHAR, 1, 16 }", d["$OUT_ARG_DESCR$"]);
            Assert.False(d.ContainsKey("$IDC_NO_CUSTOM_DATA_TYPES$"));
        }

        [Fact]
        public void CCodePageKeepsTheCodeTypedInEachCategory()
        {
            // The first run enables code generation, types into the default category and leaves
            // the page for Overview before finishing. Its text must survive leaving the page.
            var left = Run(
                f => Click(f, "C Code"),
                f =>
                {
                    Click(f, "isCCode");
                    Field<TextBox>(f, "textCCode").Text = "#include \"blk.h\"";
                    Click(f, "Overview");
                },
                f => Click(f, "Finish"));
            // The second run switches to the "Main-line Code" category and finishes while still on
            // the page, so text typed right before Finish is also kept.
            var finished = Run(
                f => Click(f, "C Code"),
                f =>
                {
                    var categories = Field<ComboBox>(f, "cbCodeCategory");
                    categories.Focus();
                    categories.SelectedItem = "Main-line Code";
                    Field<TextBox>(f, "textCCode").Text = "  blk();";
                    Click(f, "Finish");
                });

            Assert.Equal("1", left["$WANT_CODE_GEN$"]);
            Assert.Equal("#include \"blk.h\"", left["$CG_INCLUDE$"]);
            Assert.Equal("  blk();", finished["$CG_MAIN$"]);
        }

        [Fact]
        public void CodeDefaultsFollowThePortCounts()
        {
            // After this step there are three inputs and no outputs.
            var d = Run(
                f => Click(f, "Input/Output Count"),
                f =>
                {
                    Click(f, "btnInputNew");
                    Click(f, "btnInputNew");
                    Field<ListView>(f, "listOutput").Items[0].Selected = true;
                    Click(f, "btnOutputDel");
                    Click(f, "C Code");
                },
                f => Click(f, "Finish"));

            // The expected values hold a backslash followed by n, not a newline. Even with zero
            // outputs the declaration keeps a one-element output array.
            Assert.Contains("  int  output[1];\\n", d["$CG_DECL$"]);
            // There is one %%n argument for each of the three inputs.
            Assert.Equal("  myFunc(&myStruct%d, %%1, %%2, %%3);\\n", d["$CG_MAIN$"]);
        }

        [Fact]
        public void BlockMenuPageSetsTheMenuNamesAndTheCustomDialog()
        {
            var d = Run(
                f => Click(f, "Block Menu"),
                f =>
                {
                    Field<TextBox>(f, "tboxMenuLevelOne").Text = "Tools";
                    Field<TextBox>(f, "tboxMenuLevelThree").Text = "Adder";
                    Click(f, "isCustomDialog");
                    Click(f, "Finish");
                });

            Assert.Equal("Tools", d["$IDC_L1_MENU_NAME$"]);
            // Level two is left untouched and keeps its default, so all three menu names are
            // written.
            Assert.Equal("My Block Category", d["$IDC_L2_MENU_NAME$"]);
            Assert.Equal("Adder", d["$IDC_L3_MENU_NAME$"]);
            Assert.Equal("1", d["$IDC_WANT_CUSTOM_DIALOG$"]);
            Assert.Equal("1", d["$IS_L1_MENU_NAME$"]);
            Assert.Equal("1", d["$IS_L1L2_MENU_NAME$"]);
            Assert.False(d.ContainsKey("$IDC_NO_CUSTOM_DIALOG$"));
        }

        [Fact]
        public void CancelDeletesOnlyTheProjectFolder()
        {
            var folder = NewFolder();
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Other.sln"), "");

            // Next then Cancel raises WizardCancelledException from RunStarted; no step failed, so
            // Run lets it through to Assert.Throws.
            Assert.Throws<WizardCancelledException>(() => Run(new DllWiz20Implementation(), folder, f => Click(f, "Next >"), f => Click(f, "Cancel")));
            Assert.False(Directory.Exists(Path.Combine(folder, "MyBlock")));
            // A file that already sat in the solution folder must survive the cancel; only MyBlock
            // is removed.
            Assert.True(File.Exists(Path.Combine(folder, "Other.sln")));
        }

        [Fact]
        public void DialogFilesAreAddedOnlyWithACustomDialog()
        {
            var wizard = new DllWiz20Implementation();
            // The same wizard instance is reused, so ShouldAddProjectItem answers for the most
            // recent run. vsi.cpp is kept in both runs, and the two dialog files are kept only
            // after isCustomDialog was clicked.
            Run(wizard, NewFolder(), f => Click(f, "Finish"));
            Assert.Equal(new[] { true, false, false }, new[] { "vsi.cpp", "vsmDialog.h", "vsmDialog.cpp" }.Select(wizard.ShouldAddProjectItem));

            Run(wizard, NewFolder(), f => Click(f, "Block Menu"), f => { Click(f, "isCustomDialog"); Click(f, "Finish"); });
            Assert.Equal(new[] { true, true, true }, new[] { "vsi.cpp", "vsmDialog.h", "vsmDialog.cpp" }.Select(wizard.ShouldAddProjectItem));
        }

        [Fact]
        public void FinishWritesEmptyLabelsUnsetPinsAndMissingNames()
        {
            // Pin types are set while only In1 exists. In2 is added afterwards and so never gets a
            // type; the single output is deleted.
            var d = Run(
                f => Click(f, "Data Types"),
                f =>
                {
                    Click(f, "isboxDataTypes");
                    Field<ComboBox>(f, "cbInputType").SelectedItem = "int";
                    Click(f, "Input/Output Count");
                },
                f =>
                {
                    Field<ListView>(f, "listInput").Items[0].Text = "";
                    Click(f, "btnInputNew");
                    Field<ListView>(f, "listOutput").Items[0].Selected = true;
                    Click(f, "btnOutputDel");
                    Click(f, "Block Name");
                },
                f =>
                {
                    Type(f, "tboxBlockName", "", "tboxBaseName");
                    Click(f, "Block Menu");
                },
                f =>
                {
                    Field<TextBox>(f, "tboxMenuLevelTwo").Text = "";
                    Click(f, "Finish");
                });

            // The emptied first label is written as "%~&" in this list, while the C-code list
            // below writes it as an empty string.
            Assert.Equal("\"%~&\",\"In2\",", d["$INPUT_LABEL_NAMES$"]);
            Assert.Equal("\n    \"\"\n    ,\"In2\"", d["$CCODE_INPUT_LABEL_NAMES$"]);
            Assert.False(d.ContainsKey("$CCODE_OUTPUT_LABEL_NAMES$"));
            // In1 keeps its int type. The In2 pin, added after the types were chosen, comes out as
            // T_SCALED_INT with 1 and 16.
            Assert.Equal("\n    { T_INT, 1, 16 }\n    ,{ T_SCALED_INT, 1, 16 }", d["$IN_ARG_DESCR$"]);
            // With no outputs, the output description is the single value 0 and the C-code output
            // label list is left out entirely.
            Assert.Equal("0", d["$OUT_ARG_DESCR$"]);
            Assert.Equal("1", d["$NO_BLOCK_NAME$"]);
            Assert.False(d.ContainsKey("$YES_BLOCK_NAME$"));
            Assert.False(d.ContainsKey("$IDC_L2_MENU_NAME$"));
            // An emptied level-two menu name drops $IDC_L2_MENU_NAME$ and turns the
            // level-one-and-two flag into the level-one-only flag.
            Assert.Equal("1", d["$IS_L1ONLY_MENU_NAME$"]);
            Assert.False(d.ContainsKey("$IS_L1L2_MENU_NAME$"));
        }
    }
}
