/*
 * Sets a data type for each input and output pin and stores it in a shared string dictionary under
 * "$IN_ARG_DESCR<n>$" or "$OUT_ARG_DESCR<n>$" as "{type,first,second}". Each side has a pin combo
 * listing 1..count, a type combo, and two numeric fields shown only for scaledInt (Radix, Word)
 * and MATRIX (Rows, Columns). Picking a pin loads its descriptor or defaults into the editors. The
 * pin combo's GotFocus and Leave, and form closing, write them back under the still-selected pin.
 * Presence of "$IDC_ALLOW_CUSTOM_DATA_TYPES$", toggled by a check box, enables the editors.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace dllWiz20
{
    public class PageFourInputForm : DefaultInputForm
    {
        /// <summary>
        /// This is the caller's dictionary, shared by reference. Pin counts are read from it, and
        /// descriptors and the custom-types flag are written into it.
        /// </summary>
        private Dictionary<string, string> replacementsDictionary;
        private CheckBox isboxDataTypes;
        private Label labelInput;
        /// <summary>
        /// Lists pin numbers from 1 upward, but the zero-based SelectedIndex is what names the key,
        /// so the item "1" is stored as $IN_ARG_DESCR0$.
        /// </summary>
        private AComboBox cbInput;
        private Label labelInputType;
        private AComboBox cbInputType;
        private Label labelInputOne;
        /// <summary>
        /// Holds the first extra parameter of the selected input type (Rows for MATRIX, Radix for
        /// scaledInt); Minimum 1 keeps it at one or more.
        /// </summary>
        private NumericUpDown textInputOne;
        private Label labelInputTwo;
        private NumericUpDown textInputTwo;
        private Label labelOutput;
        private AComboBox cbOutput;
        private Label labelOutputType;
        private AComboBox cbOutputType;
        private Label labelOutputOne;
        private NumericUpDown textOutputOne;
        private Label labelOutputTwo;
        private NumericUpDown textOutputTwo;
        /// <summary>
        /// Maps each type name shown in the type combos to its VisSimType; its integer values are
        /// what the descriptors store as their first part.
        /// </summary>
        readonly private Dictionary<string, VisSimType> typeMap;
        /// <summary>
        /// This is the shared item list for both type combos; its order is the item index order
        /// that GetDataTypeIndexByVisSimType must reproduce.
        /// </summary>
        private object[] objDataType;

        public PageFourInputForm(ref Dictionary<string, string> rD)
            : base()
        {
            replacementsDictionary = rD;
            formID = WizardResult.wrDataTypes;
            labelHeader.Text = "Port Data Types Setup";

            btnDataTypes.BackColor = Color.Silver;

            isboxDataTypes = new CheckBox
            {
                Text = "Use Custom Data Types",
                Location = new Point(8 * nhPadding + nLeftButtonWidth, 3 * nLeftButtonHeight),
                Size = new Size(2 * nLeftButtonWidth, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleLeft,
                Appearance = Appearance.Normal,
            };

            labelInput = new Label
            {
                Text = "Input",
                Location = new Point(9 * nhPadding + nLeftButtonWidth, 4 * nLeftButtonHeight + nvPadding),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleRight
            };

            cbInput = new AComboBox
            {
                Location = new Point(10 * nhPadding + nLeftButtonWidth + 2 * nLeftButtonHeight, 4 * nLeftButtonHeight + nvPadding + 3),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                DropDownWidth = 2 * nLeftButtonHeight,
                DropDownStyle = ComboBoxStyle.DropDownList,
            };

            labelInputType = new Label
            {
                Text = "Type",
                Location = new Point(9 * nhPadding + 3 * nLeftButtonWidth, 4 * nLeftButtonHeight + nvPadding),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleRight
            };

            cbInputType = new AComboBox
            {
                Location = new Point(10 * nhPadding + 3 * nLeftButtonWidth + 2 * nLeftButtonHeight, 4 * nLeftButtonHeight + nvPadding + 3),
                Size = new Size(nLeftButtonWidth + nLeftButtonHeight, nLeftButtonHeight),
                DropDownWidth = nLeftButtonWidth + nLeftButtonHeight,
                DropDownStyle = ComboBoxStyle.DropDownList,
            };

            labelInputOne = new Label
            {
                Text = "Rows",
                Location = new Point(9 * nhPadding + 3 * nLeftButtonWidth, 3 * nLeftButtonHeight + 2 * (nLeftButtonHeight + nvPadding)),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleRight
            };

            textInputOne = new NumericUpDown
            {
                Location = new Point(10 * nhPadding + 3 * nLeftButtonWidth + 2 * nLeftButtonHeight, 3 * nLeftButtonHeight + 2 * (nLeftButtonHeight + nvPadding) + 3),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                Minimum = 1,
            };

            labelInputTwo = new Label
            {
                Text = "Columns",
                Location = new Point(7 * nhPadding + 3 * nLeftButtonWidth, 3 * nLeftButtonHeight + 3 * (nLeftButtonHeight + nvPadding)),
                Size = new Size(2 * (nLeftButtonHeight + nhPadding), nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleRight
            };

            textInputTwo = new NumericUpDown
            {
                Location = new Point(10 * nhPadding + 3 * nLeftButtonWidth + 2 * nLeftButtonHeight, 3 * nLeftButtonHeight + 3 * (nLeftButtonHeight + nvPadding) + 3),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                Minimum = 1,
            };

            labelOutput = new Label
            {
                Text = "Output",
                Location = new Point(9 * nhPadding + nLeftButtonWidth, 9 * nLeftButtonHeight + nvPadding),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleRight
            };

            cbOutput = new AComboBox
            {
                Location = new Point(10 * nhPadding + nLeftButtonWidth + 2 * nLeftButtonHeight, 9 * nLeftButtonHeight + nvPadding + 3),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                DropDownWidth = 2 * nLeftButtonHeight,
                DropDownStyle = ComboBoxStyle.DropDownList,
            };

            labelOutputType = new Label
            {
                Text = "Type",
                Location = new Point(9 * nhPadding + 3 * nLeftButtonWidth, 9 * nLeftButtonHeight + nvPadding),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleRight
            };

            cbOutputType = new AComboBox
            {
                Location = new Point(10 * nhPadding + 3 * nLeftButtonWidth + 2 * nLeftButtonHeight, 9 * nLeftButtonHeight + nvPadding + 3),
                Size = new Size(nLeftButtonWidth + nLeftButtonHeight, nLeftButtonHeight),
                DropDownWidth = nLeftButtonWidth + nLeftButtonHeight,
                DropDownStyle = ComboBoxStyle.DropDownList,
            };

            labelOutputOne = new Label
            {
                Text = "Rows",
                Location = new Point(9 * nhPadding + 3 * nLeftButtonWidth, 8 * nLeftButtonHeight + 2 * (nLeftButtonHeight + nvPadding)),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleRight
            };

            textOutputOne = new NumericUpDown
            {
                Location = new Point(10 * nhPadding + 3 * nLeftButtonWidth + 2 * nLeftButtonHeight, 8 * nLeftButtonHeight + 2 * (nLeftButtonHeight + nvPadding) + 3),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                Minimum = 1,
            };

            labelOutputTwo = new Label
            {
                Text = "Columns",
                Location = new Point(7 * nhPadding + 3 * nLeftButtonWidth, 8 * nLeftButtonHeight + 3 * (nLeftButtonHeight + nvPadding)),
                Size = new Size(2 * (nLeftButtonHeight + nhPadding), nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleRight
            };

            textOutputTwo = new NumericUpDown
            {
                Location = new Point(10 * nhPadding + 3 * nLeftButtonWidth + 2 * nLeftButtonHeight, 8 * nLeftButtonHeight + 3 * (nLeftButtonHeight + nvPadding) + 3),
                Size = new Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                Minimum = 1,
            };

            this.Controls.Add(isboxDataTypes);

            this.Controls.Add(labelInput);
            this.Controls.Add(cbInput);
            this.Controls.Add(labelInputType);
            this.Controls.Add(cbInputType);
            this.Controls.Add(labelInputOne);
            this.Controls.Add(textInputOne);
            this.Controls.Add(labelInputTwo);
            this.Controls.Add(textInputTwo);

            this.Controls.Add(labelOutput);
            this.Controls.Add(cbOutput);
            this.Controls.Add(labelOutputType);
            this.Controls.Add(cbOutputType);
            this.Controls.Add(labelOutputOne);
            this.Controls.Add(textOutputOne);
            this.Controls.Add(labelOutputTwo);
            this.Controls.Add(textOutputTwo);

            // The order of these eight names sets the item index in both type combos and the order
            // in which typeMap is filled below; keep the two in step.
            objDataType = new object[] {
            "char", "short", "int", "long", "scaledInt", "float", "double",
            "MATRIX"};

            typeMap = new Dictionary<string, VisSimType>();
            typeMap[objDataType[0].ToString()] = VisSimType.T_CHAR;
            typeMap[objDataType[1].ToString()] = VisSimType.T_SHORT;
            typeMap[objDataType[2].ToString()] = VisSimType.T_INT;
            typeMap[objDataType[3].ToString()] = VisSimType.T_LONG;
            typeMap[objDataType[4].ToString()] = VisSimType.T_SCALED_INT;
            typeMap[objDataType[5].ToString()] = VisSimType.T_FLOAT;
            typeMap[objDataType[6].ToString()] = VisSimType.T_DOUBLE;
            // "MATRIX" maps to T_MAT_DOUBLE, so every matrix pin is stored with that type value.
            typeMap[objDataType[7].ToString()] = VisSimType.T_MAT_DOUBLE;

            // Focus and Leave both save the current editors under the still-selected pin, and
            // IndexChanged then loads the newly chosen one; together they carry edits across pin
            // switches.
            cbInput.SelectedIndexChanged += new System.EventHandler(this.CbInput_IndexChanged);
            cbInput.GotFocus += new System.EventHandler(this.CbInput_GotFocus);
            cbInput.Leave += new System.EventHandler(this.CbInput_Leave);

            cbOutput.SelectedIndexChanged += new System.EventHandler(this.CbOutput_IndexChanged);
            cbOutput.GotFocus += new System.EventHandler(this.CbOutput_GotFocus);
            cbOutput.Leave += new System.EventHandler(this.CbOutput_Leave);

            // Type changes only refresh the labels and visibility of the numeric fields; nothing
            // is saved until a pin combo event or the form closes.
            cbInputType.SelectedIndexChanged += new System.EventHandler(this.CbIOType_IndexChanged);
            cbOutputType.SelectedIndexChanged += new System.EventHandler(this.CbIOType_IndexChanged);

            isboxDataTypes.Click += new System.EventHandler(this.IsBoxDataTypes_Click);

            btnPrevious.Click += new System.EventHandler(this.ButtonPrevious_Click);
            btnNext.Click += new System.EventHandler(this.ButtonNext_Click);

            btnOverview.Click += new System.EventHandler(this.ButtonOverview_Click);
            btnBlockName.Click += new System.EventHandler(this.ButtonBlockName_Click);
            btnIOCount.Click += new System.EventHandler(this.ButtonIOCount_Click);
            btnCCode.Click += new System.EventHandler(this.ButtonCCode_Click);
            btnMenu.Click += new System.EventHandler(this.ButtonMenu_Click);
            btnDataTypes.Enabled = false;

            this.Shown += new System.EventHandler(this.PageFourInputForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PageFourInputForm_Closing);
        }

        /// <summary>
        /// Returns the position of the first typeMap entry holding type, counted in the map's
        /// enumeration order, and the callers use it as an item index into the type combos filled
        /// from objDataType. A type not found gives 0, the "char" item. Example: T_SCALED_INT is
        /// the fifth entry filled, giving 4, which matches "scaledInt" in objDataType.
        /// </summary>
        private int GetDataTypeIndexByVisSimType(VisSimType type)
        {
            int index = 0;
            foreach (KeyValuePair<string, VisSimType> entry in typeMap)
            {
                if (entry.Value == type)
                {
                    return index;
                }
                else
                {
                    index++;
                }
            }

            return 0;
        }

        /// <summary>
        /// Fills the combo with "1".."nCount" and selects the first item, which raises
        /// SelectedIndexChanged and loads the descriptor for pin index 0. With nCount of 0 or less,
        /// the combo stays empty and SelectedIndex stays -1, so HandleGotFocus later skips saving.
        /// </summary>
        private void PopulatePinCombo(ref AComboBox cBox, int nCount)
        {
            cBox.Items.Clear();
            for (int i = 1; i <= nCount; i++)
            {
                string sVal = i.ToString();
                cBox.Items.Add(sVal);
            }
            if (nCount > 0)
            {
                cBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The type combos are filled before the pin combos because selecting pin 0 in
        /// PopulatePinCombo sets the type combo's SelectedIndex, which needs those items to be
        /// present.
        /// </summary>
        private void PageFourInputForm_Shown(object sender, System.EventArgs e)
        {
            cbInputType.Items.Clear();
            cbInputType.Items.AddRange(objDataType);
            cbOutputType.Items.Clear();
            cbOutputType.Items.AddRange(objDataType);

            // The count keys must exist and hold integers; the indexer throws KeyNotFoundException
            // when a key is missing, and int.Parse throws FormatException on other text.
            string v = replacementsDictionary["$IDC_INPUT_COUNT$"];
            PopulatePinCombo(ref cbInput, int.Parse(v));

            v = replacementsDictionary["$IDC_OUTPUT_COUNT$"];
            PopulatePinCombo(ref cbOutput, int.Parse(v));

            UpdateControlsStatus();
        }
        /// <summary>
        /// Saves the type and the two numbers for pin nIndex into "$IN_ARG_DESCR&lt;n&gt;$" or
        /// "$OUT_ARG_DESCR&lt;n&gt;$"; an nIndex below 0 (no pin selected) writes nothing. Example:
        /// input pin index 1, type "MATRIX", 3 rows and 4 columns give the key "$IN_ARG_DESCR1$"
        /// and the value "{N,3,4}", where N is the integer value of T_MAT_DOUBLE.
        /// </summary>
        private void HandleGotFocus(ref AComboBox cb, ref NumericUpDown numOne, ref NumericUpDown numTwo, int nIndex, bool isInput)
        {
            if (nIndex >= 0)
            {
                string entryType = cb.Text;
                // cb.Text must be one of typeMap's keys; empty or unknown text throws
                // KeyNotFoundException.
                int ival = (int)typeMap[entryType];
                string sDesc = "$";
                if (isInput)
                {
                    sDesc += "IN";
                }
                else
                {
                    sDesc += "OUT";
                }
                sDesc += "_ARG_DESCR" + nIndex.ToString() + "$";
                // Both numeric fields are stored even for types whose fields are hidden, so every
                // descriptor has three parts for the parser in the IndexChanged handlers.
                string sNew = "{" + ival.ToString() + "," + numOne.Value.ToString() + "," + numTwo.Value.ToString() + "}";
                string sOld;
                // An unchanged value is left alone; otherwise the key is created or replaced.
                if (replacementsDictionary.TryGetValue(sDesc, out sOld))
                {
                    if (sOld != sNew)
                    {
                        replacementsDictionary.Remove(sDesc);
                        replacementsDictionary[sDesc] = sNew;
                    }
                }
                else
                {
                    replacementsDictionary[sDesc] = sNew;
                }
            }
        }

        /// <summary>
        /// Saves both sides on close, because the last edits for each selected pin may not have
        /// been followed by a GotFocus or Leave on its pin combo.
        /// </summary>
        private void PageFourInputForm_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            int pos = cbInput.SelectedIndex;
            HandleGotFocus(ref cbInputType, ref textInputOne, ref textInputTwo, pos, true);
            pos = cbOutput.SelectedIndex;
            HandleGotFocus(ref cbOutputType, ref textOutputOne, ref textOutputTwo, pos, false);
        }

        private void CbInput_GotFocus(object sender, System.EventArgs e)
        {
            int nSelection = cbInput.SelectedIndex;
            HandleGotFocus(ref cbInputType, ref textInputOne, ref textInputTwo, nSelection, true);
        }

        private void CbInput_Leave(object sender, System.EventArgs e)
        {
            int nSelection = cbInput.SelectedIndex;
            HandleGotFocus(ref cbInputType, ref textInputOne, ref textInputTwo, nSelection, true);
        }

        private void CbOutput_GotFocus(object sender, System.EventArgs e)
        {
            int nSelection = cbOutput.SelectedIndex;
            HandleGotFocus(ref cbOutputType, ref textOutputOne, ref textOutputTwo, nSelection, false);
        }

        private void CbOutput_Leave(object sender, System.EventArgs e)
        {
            int nSelection = cbOutput.SelectedIndex;
            HandleGotFocus(ref cbOutputType, ref textOutputOne, ref textOutputTwo, nSelection, false);
        }

        /// <summary>
        /// Loads the descriptor of the newly selected input pin into the editors, or defaults if
        /// none is stored. Splitting "{N,3,4}" on '{', ',' and '}' yields "", "N", "3", "4", "", so
        /// parts 1 to 3 hold the type, the first value and the second value.
        /// </summary>
        private void CbInput_IndexChanged(object sender, System.EventArgs e)
        {
            int nSelection = cbInput.SelectedIndex;
            string n = "$IN_ARG_DESCR" + nSelection.ToString() + "$";
            string v;
            if (replacementsDictionary.TryGetValue(n, out v))
            {
                char[] charSeparators = "{,}".ToCharArray();
                string[] ary = v.Split(charSeparators);
                // Ignore the first ("") and last
                textInputOne.Text = ary[2];
                textInputTwo.Text = ary[3];
                // Setting the type combo's SelectedIndex raises CbIOType_IndexChanged when the
                // index changes, which relabels and shows or hides the numeric fields.
                cbInputType.SelectedIndex = GetDataTypeIndexByVisSimType((VisSimType)int.Parse(ary[1]));
            }
            else
            {
                // These are the defaults for a pin with no descriptor: scaledInt with 1 and 16.
                // They are only displayed, and they reach the dictionary at the next save for this
                // pin.
                textInputOne.Text = "1";
                textInputTwo.Text = "16";
                cbInputType.SelectedIndex = GetDataTypeIndexByVisSimType(VisSimType.T_SCALED_INT);
            }
            UpdateControlsStatus();
        }

        /// <summary>
        /// Performs the same load as CbInput_IndexChanged for output pins, using
        /// $OUT_ARG_DESCR&lt;n&gt;$ and the output editors.
        /// </summary>
        private void CbOutput_IndexChanged(object sender, System.EventArgs e)
        {
            int nSelection = cbOutput.SelectedIndex;
            string n = "$OUT_ARG_DESCR" + nSelection.ToString() + "$";
            string v;
            if (replacementsDictionary.TryGetValue(n, out v))
            {
                char[] charSeparators = "{,}".ToCharArray();
                string[] ary = v.Split(charSeparators);
                // Ignore the first ("") and last
                textOutputOne.Text = ary[2];
                textOutputTwo.Text = ary[3];
                cbOutputType.SelectedIndex = GetDataTypeIndexByVisSimType((VisSimType)int.Parse(ary[1]));
            }
            else
            {
                textOutputOne.Text = "1";
                textOutputTwo.Text = "16";
                cbOutputType.SelectedIndex = GetDataTypeIndexByVisSimType(VisSimType.T_SCALED_INT);
            }
            UpdateControlsStatus();
        }

        /// <summary>
        /// Shared by both type combos, because the numeric fields' labels and visibility depend on
        /// the chosen type names.
        /// </summary>
        private void CbIOType_IndexChanged(object sender, System.EventArgs e)
        {
            UpdateControlsStatus();
        }

        /// <summary>
        /// Relabels the two numeric fields for types that take extra parameters and reports whether
        /// those fields should be visible. "scaledInt" gives Radix and Word, and "MATRIX" gives
        /// Rows and Columns. Any other name returns false and leaves the labels unchanged.
        /// </summary>
        private bool UpdateAdditionalDataSettings(string sType, ref Label one, ref Label two)
        {
            bool bFound = false;
            if ("scaledInt" == sType)
            {
                bFound = true;
                one.Text = "Radix";
                two.Text = "Word";
            } else if ("MATRIX" == sType)
            {
                bFound = true;
                one.Text = "Rows";
                two.Text = "Columns";
            }
            return bFound;
        }

        /// <summary>
        /// Recomputes the enable state and visibility of every editor from the dictionary flag, the
        /// pin counts and the selected type names.
        /// </summary>
        private void UpdateControlsStatus()
        {
            bool bState;
            int nCount;
            bool bFound;
            string v;

            // hide new controls
            labelInputOne.Visible = false;
            textInputOne.Visible = false;
            labelInputTwo.Visible = false;
            textInputTwo.Visible = false;

            labelOutputOne.Visible = false;
            textOutputOne.Visible = false;
            labelOutputTwo.Visible = false;
            textOutputTwo.Visible = false;

            // update stuff
            bState = replacementsDictionary.TryGetValue("$IDC_ALLOW_CUSTOM_DATA_TYPES$", out v);

            labelInput.Enabled = bState;
            cbInput.Enabled = bState;
            nCount = cbInput.Items.Count;
            // A side with no pins keeps its type and number editors disabled even when custom
            // types are on, while its pin combo follows the flag alone.
            labelInputType.Enabled = bState && (nCount > 0);
            cbInputType.Enabled = bState && (nCount > 0);
            labelInputOne.Enabled = bState && (nCount > 0);
            textInputOne.Enabled = bState && (nCount > 0);
            labelInputTwo.Enabled = bState && (nCount > 0);
            textInputTwo.Enabled = bState && (nCount > 0);

            labelOutput.Enabled = bState;
            cbOutput.Enabled = bState;
            nCount = cbOutput.Items.Count;
            labelOutputType.Enabled = bState && (nCount > 0);
            cbOutputType.Enabled = bState && (nCount > 0);
            labelOutputOne.Enabled = bState && (nCount > 0);
            textOutputOne.Enabled = bState && (nCount > 0);
            labelOutputTwo.Enabled = bState && (nCount > 0);
            textOutputTwo.Enabled = bState && (nCount > 0);

            // Visibility comes from the type combo text alone, independent of the enable state.
            // For example, "int" hides both fields, and "scaledInt" shows them labelled Radix and
            // Word.
            bFound = UpdateAdditionalDataSettings(cbInputType.Text, ref labelInputOne, ref labelInputTwo);
            labelInputOne.Visible = bFound;
            textInputOne.Visible = bFound;
            labelInputTwo.Visible = bFound;
            textInputTwo.Visible = bFound;
            bFound = UpdateAdditionalDataSettings(cbOutputType.Text, ref labelOutputOne, ref labelOutputTwo);
            labelOutputOne.Visible = bFound;
            textOutputOne.Visible = bFound;
            labelOutputTwo.Visible = bFound;
            textOutputTwo.Visible = bFound;
        }

        /// <summary>
        /// When checked, adds "$IDC_ALLOW_CUSTOM_DATA_TYPES$" = "1" if it is missing; when
        /// unchecked, removes it. The editors are then enabled or disabled to match.
        /// </summary>
        private void IsBoxDataTypes_Click(object sender, System.EventArgs e)
        {
            string v;
            string sVariable = "$IDC_ALLOW_CUSTOM_DATA_TYPES$";
            bool bFound = replacementsDictionary.TryGetValue(sVariable, out v);

            if (isboxDataTypes.Checked)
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
        /// Moves one page back from wrDataTypes through WizardResult arithmetic; the close runs
        /// PageFourInputForm_Closing, which saves the selected pins first.
        /// </summary>
        private void ButtonPrevious_Click(object sender, System.EventArgs e)
        {
            wizardReturnedValue = formID - 1;
            Close();
        }

        /// <summary>
        /// Moves one page forward from formID; the close saves in the same way.
        /// </summary>
        private void ButtonNext_Click(object sender, System.EventArgs e)
        {
            wizardReturnedValue = formID + 1;
            Close();
        }

        /// <summary>
        /// Each jump button stores a fixed page and closes, passing through the same save on
        /// FormClosing.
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

        private void ButtonCCode_Click(object sender, System.EventArgs e)
        {
            wizardReturnedValue = WizardResult.wrCCode;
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
