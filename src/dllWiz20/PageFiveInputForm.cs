/*
 * Edits the C code-generation snippets that are kept in a shared string dictionary under
 * placeholder keys such as "$CG_INCLUDE$" and "$CG_MAIN$". A combo box picks one of five snippet
 * categories. Choosing a category copies its stored text into the multiline box. Focusing the
 * combo again, or closing the form, copies the box back under the category that is still selected,
 * so edits are saved before the selection moves. A check box adds or removes the "$WANT_CODE_GEN$"
 * key, and that key's presence alone enables the editing controls.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace dllWiz20
{
    public class PageFiveInputForm : DefaultInputForm
    {
        /// <summary>
        /// This is the caller's dictionary object, held by reference, so every read and write on
        /// this page lands directly in the data the caller passed in.
        /// </summary>
        private Dictionary<string, string> replacementsDictionary;
        private CheckBox isCCode;
        /// <summary>
        /// Selects the snippet category; its selected index decides which key the text box is
        /// loaded from and saved to.
        /// </summary>
        private ComboBox cbCodeCategory;
        private Label labelCodeDescription;
        private TextBox textCCode;

        public PageFiveInputForm(ref Dictionary<string, string> rD)
            : base()
        {
            replacementsDictionary = rD;
            formID = WizardResult.wrCCode;
            labelHeader.Text = "C Code Generation";

            // Marks this page's own navigation button; it is also disabled further down, so it
            // cannot be clicked while this page is open.
            btnCCode.BackColor = Color.Silver;

            isCCode = new CheckBox
            {
                Text = " this block should generate C code",
                Location = new Point(8 * nhPadding + nLeftButtonWidth, 3 * nLeftButtonHeight),
                Size = new Size(3 * nLeftButtonWidth, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleLeft,
                Appearance = Appearance.Normal,
            };

            cbCodeCategory = new ComboBox
            {
                Location = new Point(9 * nhPadding + nLeftButtonWidth, 4 * nLeftButtonHeight),
                Size = new Size(3 * nLeftButtonWidth, nLeftButtonHeight),
                DropDownWidth = 3 * nLeftButtonHeight,
                DropDownStyle = ComboBoxStyle.DropDownList,
            };

            labelCodeDescription = new Label
            {
                Text = "Change this to your include file name, or delete the text if you do not use an \"include\"",
                Location = new Point(9 * nhPadding + nLeftButtonWidth, 5 * nLeftButtonHeight + nvPadding),
                Size = new Size(nDlgWidth - 14 * nhPadding - nLeftButtonWidth, 3 * nLeftButtonHeight - 3 * nvPadding),
            };

            // The monospaced font, accepted Return and vertical scrolling let multi-line C
            // snippets be typed and viewed as written. Its text reaches the dictionary only
            // through the save routines, not on each keystroke.
            textCCode = new TextBox
            {
                Location = new Point(9 * nhPadding + nLeftButtonWidth, 8 * nLeftButtonHeight + nvPadding),
                Size = new Size(nDlgWidth - 14 * nhPadding - nLeftButtonWidth, nLeftButtonWidth + 2 * nLeftButtonHeight),
                AcceptsReturn = true,
                Multiline = true,
                ScrollBars = ScrollBars.Vertical,
                Font = new Font("Lucida Console", this.Font.Size, this.Font.Style, this.Font.Unit),
            };

            // Item order must stay aligned with the case numbers in CbCodeCategory_GotFocus and
            // CbCodeCategory_IndexChanged: indexes 0 to 4 map to $CG_INCLUDE$, $CG_INIT$,
            // $CG_DECL$, $CG_MAIN$ and $CG_PORT_REF$.
            cbCodeCategory.Items.AddRange(new object[] {
            "Include File", "Initialization Code", "Initialize Storage Declarations", "Main-line Code",
            "Output Port Reference Code"});

            this.Controls.Add(isCCode);
            this.Controls.Add(cbCodeCategory);
            this.Controls.Add(labelCodeDescription);
            this.Controls.Add(textCCode);
            isCCode.Click += new System.EventHandler(this.IsCCode_Click);
            cbCodeCategory.SelectedIndexChanged += new System.EventHandler(this.CbCodeCategory_IndexChanged);
            // GotFocus fires when the user clicks into the combo, before a new item can be chosen,
            // so the text box is saved under the category that is still selected.
            cbCodeCategory.GotFocus += new System.EventHandler(this.CbCodeCategory_GotFocus);

            btnPrevious.Click += new System.EventHandler(this.ButtonPrevious_Click);
            btnNext.Click += new System.EventHandler(this.ButtonNext_Click);

            // This is set after the handlers are attached so that SelectedIndexChanged fires and
            // loads "$CG_INCLUDE$" into the text box. That key must already exist, or the indexer
            // throws KeyNotFoundException during construction.
            cbCodeCategory.SelectedIndex = 0;

            btnOverview.Click += new System.EventHandler(this.ButtonOverview_Click);
            btnBlockName.Click += new System.EventHandler(this.ButtonBlockName_Click);
            btnIOCount.Click += new System.EventHandler(this.ButtonIOCount_Click);
            btnDataTypes.Click += new System.EventHandler(this.ButtonDataTypes_Click);
            btnMenu.Click += new System.EventHandler(this.ButtonMenu_Click);
            btnCCode.Enabled = false;

            this.Shown += new System.EventHandler(this.PageFiveInputForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PageFiveInputForm_Closing);
        }

        private void PageFiveInputForm_Shown(object sender, System.EventArgs e)
        {
            // Enable state follows whether $WANT_CODE_GEN$ is present in the dictionary when the
            // form first appears.
            UpdateControlsStatus();
        }

        private void PageFiveInputForm_Closing(object sender, FormClosingEventArgs e)
        {
            // Saves the text box into the selected category first, because closing does not raise
            // the combo's GotFocus.
            CbCodeCategory_GotFocus(sender, e);
            string v;
            // Then makes sure $CG_DECL$ and $CG_MAIN$ exist on exit: a missing one receives the
            // generated default, for instance when the user never opened that category.
            if (!replacementsDictionary.TryGetValue("$CG_DECL$", out v))
            {
                ChangeOptionalStoredCategory("$CG_DECL$");
            }
            if (!replacementsDictionary.TryGetValue("$CG_MAIN$", out v))
            {
                ChangeOptionalStoredCategory("$CG_MAIN$");
            }
        }

        /// <summary>
        /// Mirrors the check box into the dictionary as the presence or absence of $WANT_CODE_GEN$
        /// with value "1"; this page checks only whether the key exists, never its value.
        /// </summary>
        private void IsCCode_Click(object sender, System.EventArgs e)
        {
            string v;
            string sVariable = "$WANT_CODE_GEN$";
            bool bFound = replacementsDictionary.TryGetValue(sVariable, out v);

            if (isCCode.Checked)
            {
                if (!bFound)
                {
                    replacementsDictionary[sVariable] = "1";
                }
            }
            else
            {
                if (bFound)
                {
                    replacementsDictionary.Remove(sVariable);
                }
            }

            UpdateControlsStatus();
        }

        /// <summary>
        /// Overwrites an existing key with the text box contents, but only when the text differs.
        /// The indexer read throws KeyNotFoundException when sCategory is absent, so this is used
        /// for the three categories that must already be stored.
        /// </summary>
        private void ChangeStoredCategory(string sCategory)
        {
            string sOld = replacementsDictionary[sCategory];
            string sNew = textCCode.Text;
            if (sOld != sNew)
            {
                replacementsDictionary.Remove(sCategory);
                replacementsDictionary[sCategory] = sNew;
            }
        }

        /// <summary>
        /// Handles the two categories that may be absent. A missing key receives the generated
        /// default instead of the text box contents, and the method returns. An existing key is
        /// overwritten from the text box like the other categories.
        /// </summary>
        private void ChangeOptionalStoredCategory(string sCategory)
        {
            string sOld;
            if (!replacementsDictionary.TryGetValue(sCategory, out sOld))
            {
                GenerateDefaultCodegenString(sCategory, out sOld);
                replacementsDictionary[sCategory] = sOld;
                return;
            }

            ChangeStoredCategory(sCategory);
        }

        private void CbCodeCategory_GotFocus(object sender, System.EventArgs e)
        {
            // Maps the selected index to its key; an index of -1 or above 4 saves nothing.
            switch (cbCodeCategory.SelectedIndex)
            {
                case 0:
                    ChangeStoredCategory("$CG_INCLUDE$");
                    break;
                case 1:
                    ChangeStoredCategory("$CG_INIT$");
                    break;
                case 2:
                    ChangeOptionalStoredCategory("$CG_DECL$");
                    break;
                case 3:
                    ChangeOptionalStoredCategory("$CG_MAIN$");
                    break;
                case 4:
                    ChangeStoredCategory("$CG_PORT_REF$");
                    break;
            }
        }

        /// <summary>
        /// Builds a starting snippet from the pin counts in the dictionary; any category other than
        /// $CG_DECL$ or $CG_MAIN$ yields an empty string. "\\n" stores a literal backslash followed
        /// by n, not a line break. Example for $CG_DECL$ with $IDC_OUTPUT_COUNT$ = "3": a struct
        /// holding input1, input2 and output[3], named myStruct%d.
        /// </summary>
        private void GenerateDefaultCodegenString(string sCategory, out string sDefault) 
        {
            if ("$CG_DECL$" == sCategory)
            {
                string sValue = replacementsDictionary["$IDC_OUTPUT_COUNT$"];
                // An output count of "0" becomes "1", so the generated array never has size zero;
                // only the exact string "0" is caught.
                if ("0" == sValue)
                {
                    sValue = "1";
                }
                sDefault = 
                            "static struct {\\n" +
                                 "  int input1;\\n" +
                                 "  int input2;\\n" +
                                 "  int  output[" +
                                        sValue +
                                        "];\\n" +
                            "} myStruct%d;";

            } 
            else if ("$CG_MAIN$" == sCategory)
            {
                // Example: $IDC_INPUT_COUNT$ = "2" gives "  myFunc(&myStruct%d, %%1, %%2);"
                // followed by a literal backslash-n, and "0" gives "  myFunc(&myStruct%d);".
                // int.Parse throws FormatException if the stored count is not an integer.
                string sValue = replacementsDictionary["$IDC_INPUT_COUNT$"];
                sDefault = "  myFunc(&myStruct%d";
                int nInput = int.Parse(sValue);
                for (int i = 1; i <= nInput; ++i)
                {
                    sDefault += ", %%" + i;
                }
                sDefault += ");\\n";
            }
            else
            {
                sDefault = "";
            }
        }
        /// <summary>
        /// Loads the stored snippet for the newly selected category into the text box and swaps the
        /// help text. Categories 0, 1 and 4 read their key through the indexer and throw if it is
        /// missing. Categories 2 and 3 create and store the default first, so merely viewing them
        /// adds the key to the dictionary.
        /// </summary>
        private void CbCodeCategory_IndexChanged(object sender, System.EventArgs e)
        {
            int nSelection = cbCodeCategory.SelectedIndex;
            switch (nSelection)
            {
                case 0:
                    textCCode.Text = replacementsDictionary["$CG_INCLUDE$"];
                    labelCodeDescription.Text = "Change this to your include file name, or delete the text if you do not use an \"include\"";
                    break;
                case 1:
                    textCCode.Text = replacementsDictionary["$CG_INIT$"];
                    labelCodeDescription.Text = "The %d on 'myStruct%d' will expand into a unique identifier for this block. This allows codegen of multiple instances of the block.";
                    break;
                case 2:
                    string sDecl;
                    if (!replacementsDictionary.TryGetValue("$CG_DECL$", out sDecl))
                    {
                        GenerateDefaultCodegenString("$CG_DECL$", out sDecl);
                        replacementsDictionary["$CG_DECL$"] = sDecl;
                    }
                    textCCode.Text = sDecl;
                    labelCodeDescription.Text = "This code will be emitted at file scope. It is intended to allow static declarations.";
                    break;
                case 3:
                    string sMain;
                    if (!replacementsDictionary.TryGetValue("$CG_MAIN$", out sMain))
                    {
                        GenerateDefaultCodegenString("$CG_MAIN$", out sMain);
                        replacementsDictionary["$CG_MAIN$"] = sMain;
                    }
                    textCCode.Text = sMain;
                    labelCodeDescription.Text = "This code is emitted in execution order for the main time step function. The %%1, %%2, etc. will expand to code for the corresponding input pin.";
                    break;
                case 4:
                    textCCode.Text = replacementsDictionary["$CG_PORT_REF$"];
                    labelCodeDescription.Text = "This code references the n'th result for multi-output blocks. It is not used for 0 or single output blocks.";
                    break;
            }
        }

        /// <summary>
        /// Key presence alone decides: $WANT_CODE_GEN$ with any value enables the combo, the help
        /// label and the text box.
        /// </summary>
        private void UpdateControlsStatus()
        {
            bool bState;
            string v;
            bState = replacementsDictionary.TryGetValue("$WANT_CODE_GEN$", out v);

            cbCodeCategory.Enabled = bState;
            labelCodeDescription.Enabled = bState;
            textCCode.Enabled = bState;
        }

        /// <summary>
        /// Steps to the WizardResult value one below this page's formID; Close raises FormClosing,
        /// so the current snippet is saved before leaving.
        /// </summary>
        private void ButtonPrevious_Click(object sender, System.EventArgs e)
        {
            wizardReturnedValue = formID - 1;
            Close();
        }

        private void ButtonNext_Click(object sender, System.EventArgs e)
        {
            // Steps to the value one above formID; the close again runs the save in
            // PageFiveInputForm_Closing.
            wizardReturnedValue = formID + 1;
            Close();
        }

        /// <summary>
        /// Each jump button stores a fixed target page and closes, which goes through the same save
        /// on FormClosing.
        /// </summary>
        private void ButtonOverview_Click(object sender, System.EventArgs e)
        {
            wizardReturnedValue = WizardResult.wrOverview;
            Close();
        }

        private void ButtonBlockName_Click(object sender, System.EventArgs e)
        {
            wizardReturnedValue = WizardResult.wrBlockName;
            Close();
        }
        private void ButtonIOCount_Click(object sender, System.EventArgs e)
        {
            wizardReturnedValue = WizardResult.wrIOCount;
            Close();
        }

        private void ButtonDataTypes_Click(object sender, System.EventArgs e)
        {
            wizardReturnedValue = WizardResult.wrDataTypes;
            Close();
        }

        /// <summary>
        /// wrMenu is returned in the same way as the page targets.
        /// </summary>
        private void ButtonMenu_Click(object sender, System.EventArgs e)
        {
            wizardReturnedValue = WizardResult.wrMenu;
            Close();
        }
    }
}
