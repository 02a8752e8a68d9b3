/*
 * Collects the three menu level names and the custom-dialog choice for the block, and keeps them
 * in the shared replacements dictionary. When the form is shown, the text boxes and the check box
 * are filled from the dictionary, and missing keys give empty boxes or an unchecked box. When the
 * form closes, for whatever reason, the closing handler writes the controls back by adding,
 * replacing or removing keys, so a cleared box or an unchecked box removes its key. Navigation
 * handlers only set wizardReturnedValue and close, and rely on that closing step to save the
 * edits.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows.Forms;
namespace dllWiz20 {
    public class PageSixInputForm : DefaultInputForm {
        /// <summary>
        /// Holds the caller's dictionary object by reference. PageOneInputForm tests these menu and
        /// dialog keys by presence, so removing a key is how a value is cleared.
        /// </summary>
        Dictionary<string,string> replacementsDictionary;

        private Label labelMenu;
        private TextBox tboxMenuLevelOne;
        private TextBox tboxMenuLevelTwo;
        private TextBox tboxMenuLevelThree;
        private CheckBox isCustomDialog;
        private Label labelTopMenuName;
        private Label labelCategoryName;
        private Label labelBlockName;

        public PageSixInputForm(ref Dictionary<string,string> rD) {
            replacementsDictionary = rD;

            // ButtonPrevious_Click subtracts one from this value to reach the page before the menu
            // page.
            this.formID = WizardResult.wrMenu;

            this.labelHeader.Text = "Pelrolia Embed Menu";
            
            this.btnMenu.BackColor = System.Drawing.Color.Silver;

            // By default a Label treats & as a mnemonic prefix, so the doubled && in this text is
            // displayed as a single &.
            this.labelMenu = new Label() {
                Location = new System.Drawing.Point((8 * nhPadding) + nLeftButtonWidth, (3 * nLeftButtonHeight)),
                Size = new System.Drawing.Size(this.nDlgWidth - (13 * nhPadding) - nLeftButtonWidth, (2 * nLeftButtonHeight) + (2 * nvPadding)),
                Text = "Give the menu names you wish to use for your block. If you use \"&&Blocks\" for your top level menu, your block will appear in the standard Blocks menu. You must have at least a top level and a block name."
            };
            // Each caption row sits two button heights plus one nvPadding below the previous one
            // (5H+2v, 7H+3v, 9H+4v), and its text box starts one button height lower.
            this.labelTopMenuName = new Label() {
                Location = new System.Drawing.Point((8 * nhPadding) + nLeftButtonWidth, (5 * nLeftButtonHeight) + (2 * nvPadding)),
                Size = new System.Drawing.Size(this.nDlgWidth - (13 * nhPadding) - nLeftButtonWidth, nLeftButtonHeight),
                Text = " Top Level Menu Name"
            };
                this.labelCategoryName = new Label() {
                    Location = new System.Drawing.Point((8 * nhPadding) + nLeftButtonWidth, (7 * nLeftButtonHeight) + (3 * nvPadding)),
                    Size = new System.Drawing.Size(this.nDlgWidth - (13 * nhPadding) - nLeftButtonWidth, nLeftButtonHeight),
                    Text = " Block Category Name (optional)"
                };
                this.labelBlockName = new Label() {
                    Location = new System.Drawing.Point((8 * nhPadding) + nLeftButtonWidth, (9 * nLeftButtonHeight) + (4 * nvPadding)),
                    Size = new System.Drawing.Size(this.nDlgWidth - (13 * nhPadding) - nLeftButtonWidth, nLeftButtonHeight),
                    Text = " Block Name"
                };
            // The text boxes are indented two nhPadding further than the captions and are three
            // button widths wide.
            this.tboxMenuLevelOne = new TextBox() {
                Location = new System.Drawing.Point((10 * nhPadding) + nLeftButtonWidth, (6 * nLeftButtonHeight) + nvPadding),
                Size = new System.Drawing.Size(3 * nLeftButtonWidth, nLeftButtonHeight)
            };
            this.tboxMenuLevelTwo = new TextBox() {
                Location = new System.Drawing.Point((10 * nhPadding) + nLeftButtonWidth, (8 * nLeftButtonHeight) + nvPadding),
                Size = new System.Drawing.Size(3 * nLeftButtonWidth, nLeftButtonHeight)
            };
            this.tboxMenuLevelThree = new TextBox() {
                Location = new System.Drawing.Point((10 * nhPadding) + nLeftButtonWidth, (10 * nLeftButtonHeight) + (3 * nvPadding)),
                Size = new System.Drawing.Size(3 * nLeftButtonWidth, nLeftButtonHeight)
            };
            // At 12 button heights, the check box sits below the block-name box, which starts at
            // 10H+3v.
            this.isCustomDialog = new CheckBox() {
                Text = "  Include Custom MFC Dialog",
                Location = new System.Drawing.Point((8 * nhPadding) + nLeftButtonWidth, (12 * nLeftButtonHeight)),
                Size = new System.Drawing.Size((2 * nLeftButtonWidth), nLeftButtonHeight),
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                Appearance = Appearance.Normal
            };

            // Controls added earlier sit higher in the z-order, so at this point the labels are
            // drawn in front of the text boxes.
            this.Controls.Add(this.labelMenu);
            this.Controls.Add(this.labelTopMenuName);
            this.Controls.Add(this.labelCategoryName);
            this.Controls.Add(this.labelBlockName);
            this.Controls.Add(this.tboxMenuLevelOne);
            this.Controls.Add(this.tboxMenuLevelTwo);
            this.Controls.Add(this.tboxMenuLevelThree);
            this.Controls.Add(this.isCustomDialog);

            // Each box starts above the bottom edge of its caption. For example, the top-level
            // caption spans 5H+2v to 6H+2v, while its box starts at 6H+v. Bringing the inputs to
            // the front keeps them visible and clickable over that overlap.
            this.tboxMenuLevelOne.BringToFront();
            this.tboxMenuLevelTwo.BringToFront();
            this.tboxMenuLevelThree.BringToFront();
            this.isCustomDialog.BringToFront();

            this.btnPrevious.Click += this.ButtonPrevious_Click;
            this.btnOverview.Click += this.ButtonOverview_Click;
            this.btnBlockName.Click += this.ButtonBlockName_Click;
            this.btnIOCount.Click += this.ButtonIOCount_Click;
            this.btnDataTypes.Click += this.ButtonDataTypes_Click;
            this.btnCCode.Click += this.ButtonCCode_Click;

            // The Next button and this page's own Menu button are disabled, leaving Previous and
            // the direct jumps.
            this.btnNext.Enabled = false;
            this.btnMenu.Enabled = false;

            this.Shown += this.PageSixInputForm_Shown;

            // Saving runs on FormClosing, which Close() raises. Edits are therefore stored
            // whichever navigation button closes the form, and also when the window frame closes
            // it.
            this.FormClosing += this.PageSixInputForm_Closing;

        }

        /// <summary>
        /// Values are reloaded on every Shown, and an absent key clears its box, so earlier text
        /// does not linger when the dictionary lacks the entry.
        /// </summary>
        private void 
        PageSixInputForm_Shown(System.Object sender, System.EventArgs e) {
            string sString;

            if (replacementsDictionary.TryGetValue("$IDC_L1_MENU_NAME$", out sString)) { 
                this.tboxMenuLevelOne.Text = sString;
            } 
            else {
                this.tboxMenuLevelOne.Text = "";
            }

            if (replacementsDictionary.TryGetValue("$IDC_L2_MENU_NAME$", out sString)) { 
                this.tboxMenuLevelTwo.Text = sString;
            } 
            else {
                this.tboxMenuLevelTwo.Text = "";
            }
            
            if (replacementsDictionary.TryGetValue("$IDC_L3_MENU_NAME$", out sString)) { 
                this.tboxMenuLevelThree.Text = sString;
            } 
            else {
                this.tboxMenuLevelThree.Text = "";
            }
            
            // Only the result of TryGetValue sets the box, so any stored value counts as checked.
            this.isCustomDialog.Checked = replacementsDictionary.TryGetValue("$IDC_WANT_CUSTOM_DIALOG$", out sString);

        }

        /// <summary>
        /// There are four cases. If the key is present and equal to the box text, nothing changes.
        /// If it is present but different, the key is removed and put back only if the box is
        /// non-empty. If it is absent and the box is non-empty, the key is added. If it is absent
        /// and the box is empty, nothing happens. Example: the stored value is "Math" and the box
        /// is cleared, so the key is removed and the category drops out of the summary page.
        /// </summary>
        private void
        MaintainTextBoxPersistency(ref TextBox textBox, string sKey) {
            string sData;
            if (replacementsDictionary.TryGetValue(sKey, out sData)) {
                if (sData != textBox.Text) {
                  replacementsDictionary.Remove(sKey);
                  if ("" != textBox.Text) {
                    replacementsDictionary[sKey] = textBox.Text;
                  }
                }
            }
            else {
                if ("" != textBox.Text) {
                    replacementsDictionary[sKey] = textBox.Text;
                }
            }
        }

        private void
        PageSixInputForm_Closing(System.Object sender, FormClosingEventArgs e) {
          this.MaintainTextBoxPersistency(ref this.tboxMenuLevelOne, "$IDC_L1_MENU_NAME$");
          this.MaintainTextBoxPersistency(ref this.tboxMenuLevelTwo, "$IDC_L2_MENU_NAME$");
          this.MaintainTextBoxPersistency(ref this.tboxMenuLevelThree, "$IDC_L3_MENU_NAME$");
          string sData;
          // The flag is stored as "1" when checked and removed when unchecked. A key that is still
          // checked keeps its existing value.
          if (replacementsDictionary.TryGetValue("$IDC_WANT_CUSTOM_DIALOG$", out sData)) {
              if (!this.isCustomDialog.Checked) {
                  replacementsDictionary.Remove("$IDC_WANT_CUSTOM_DIALOG$");
              }
          }
          else {
              if (this.isCustomDialog.Checked) {
                  replacementsDictionary["$IDC_WANT_CUSTOM_DIALOG$"] = "1";
              }
          }      
        }

        private void
        ButtonPrevious_Click(System.Object sender, System.EventArgs e) {
          // The result is the WizardResult member numerically just before wrMenu.
          this.wizardReturnedValue = this.formID - 1;
          this.Close();
        }

        private void
        ButtonNext_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = this.formID + 1;
            this.Close();
        } 

        private void
        ButtonOverview_Click(System.Object sender, System.EventArgs e) {
            // Each jump handler sets its fixed target page and closes the form, and the closing
            // handler then saves the edits.
            this.wizardReturnedValue = WizardResult.wrOverview;
            this.Close();
        }

        private void
        ButtonBlockName_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = WizardResult.wrBlockName;
            this.Close();
        }

        private void
        ButtonIOCount_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = WizardResult.wrIOCount;
            this.Close();
        }

        private void
        ButtonDataTypes_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = WizardResult.wrDataTypes;
            this.Close();
        }

        private void
        ButtonCCode_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = WizardResult.wrCCode;
            this.Close();
        }

        private void
        ButtonMenu_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = WizardResult.wrMenu;
            this.Close();
        }
    }
}
