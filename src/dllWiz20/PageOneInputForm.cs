/*
 * Shows a read-only summary of the block settings held in the shared replacements dictionary, and
 * lets the user jump to other wizard pages. The constructor keeps a reference to the caller's
 * dictionary, adds one large label and hooks the navigation buttons. Each Shown event rebuilds the
 * summary text from the dictionary as it is at that moment. Every navigation handler stores the
 * chosen WizardResult in wizardReturnedValue and then closes the form, and nothing is written back
 * because this page edits no values.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows.Forms;
namespace dllWiz20 {
    public class PageOneInputForm : DefaultInputForm {
        /// <summary>
        /// Holds the same dictionary object the caller passed, not a copy, so entries added or
        /// removed through that object are what the summary shows.
        /// </summary>
        Dictionary<string,string> replacementsDictionary;
        private Label labelOverview;

        public PageOneInputForm(ref Dictionary<string,string> rD) {
            replacementsDictionary = rD;

            // ButtonNext_Click adds one to this value, so the page order follows the numeric order
            // of WizardResult.
            this.formID = WizardResult.wrOverview;

            this.labelHeader.Text = "Welcome to the Pelrolia Embed DLL Wizard";
            
            // The silver background sets this page's own navigation button apart, and the button
            // is also disabled below.
            this.btnOverview.BackColor = System.Drawing.Color.Silver;

            this.btnNext.Click += this.ButtonNext_Click;          
            this.btnBlockName.Click += this.ButtonBlockName_Click;
            this.btnIOCount.Click += this.ButtonIOCount_Click;
            this.btnDataTypes.Click += this.ButtonDataTypes_Click;
            this.btnCCode.Click += this.ButtonCCode_Click;
            this.btnMenu.Click += this.ButtonMenu_Click;

            // Previous has no click handler on this page and Overview is this page, so both
            // buttons are disabled.
            this.btnPrevious.Enabled = false;
            this.btnOverview.Enabled = false;

            this.labelOverview = new System.Windows.Forms.Label();
            {
                // The x offset is one nLeftButtonWidth plus 8 nhPadding, and the width subtracts
                // 13 nhPadding plus that width, so the right edge lands at nDlgWidth - 5 *
                // nhPadding.
                this.labelOverview.Location = new System.Drawing.Point((8 * nhPadding) + nLeftButtonWidth, (3 * nLeftButtonHeight));
                this.labelOverview.Size = new System.Drawing.Size(this.nDlgWidth - (13 * nhPadding) - nLeftButtonWidth, this.nDlgHeight - (6 * nLeftButtonHeight) - (3 * nvPadding));
                this.Controls.Add(this.labelOverview);
            }
            this.Shown += this.PageOneInputForm_Shown;

        }

        private void PageOneInputForm_Shown(System.Object sender, System.EventArgs e) {
            // Assigning here rather than appending resets the text, so showing the form again does
            // not repeat the summary.
            this.labelOverview.Text = "These are current Pelrolia Embed block properties:\n\n";

            string sValue;

            // The indexer throws KeyNotFoundException if the base name, block name, input count or
            // output count key is missing, so all four must be set before the form is shown.
            string sString = " • Base Function Name: " + replacementsDictionary["$IDC_BASE_NAME$"] + "\n";
            this.labelOverview.Text += sString;

            sString = " • Block Name: " + replacementsDictionary["$IDC_BLOCK_NAME$"] + "\n";
            this.labelOverview.Text += sString;

            sString = " • " + replacementsDictionary["$IDC_INPUT_COUNT$"] + " input(s) / " + replacementsDictionary["$IDC_OUTPUT_COUNT$"] + " output(s)"; 
            // For flag keys such as this one and the code-generation and dialog keys, only
            // presence is tested and the stored value is ignored.
            if (replacementsDictionary.TryGetValue("$IDC_ALLOW_CUSTOM_DATA_TYPES$", out sValue)) {
                sString += "  (with custom data types)";
            }
            sString += "\n";
            this.labelOverview.Text += sString;

            sString = " • ";
            if (replacementsDictionary.TryGetValue("$WANT_CODE_GEN$", out sValue)) {
                sString += "Block generates C code\n";
            }
            else {
                sString += "Block does not generate C code\n";
            }
            this.labelOverview.Text += sString;
      
            // With L1 "&&Blocks", no L2 and L3 "Gain", the line reads " • Menu: &&Blocks / Gain".
            // Adding L2 "Math" gives "&&Blocks / Math / Gain", because the level-two part carries
            // its own trailing separator.
            sString = " • Menu: ";
            if (replacementsDictionary.TryGetValue("$IDC_L1_MENU_NAME$", out sValue)) { 
                sString += sValue;
            }
            else {
                sString += "<no top level menu>";
            }
            sString += " / ";
            if (replacementsDictionary.TryGetValue("$IDC_L2_MENU_NAME$", out sValue)) { 
                sString += sValue;
                sString += " / ";
            }
            if (replacementsDictionary.TryGetValue("$IDC_L3_MENU_NAME$", out sValue)) { 
                sString += sValue;
            }
            else {
                sString += "<no block name>";
            }
            sString += "\n";
            this.labelOverview.Text += sString;
            
            sString = " • ";
            if (replacementsDictionary.TryGetValue("$IDC_WANT_CUSTOM_DIALOG$", out sValue)) {
                sString += "Include custom MFC dialog";
            }
            else {
                sString += "No custom MFC dialog";
            }
            this.labelOverview.Text += sString;

            this.labelOverview.Text += "\n\nClicking Finish creates an Pelrolia Embed DLL project that will add a block to the Pelrolia Embed menu and run your code at each timestep of Pelrolia Embed.\n\n";
            this.labelOverview.Text += "Once the source code is created by this wizard, edit the file 'vsi.cpp' to add the functionality of your block.\n\n";
            this.labelOverview.Text += "Look at the \"time step function\" comments in the file VSI.CPP to add behavior to your block.";
        }

        private void ButtonNext_Click(System.Object sender, System.EventArgs e) {
            // The result is the WizardResult member numerically after wrOverview.
            this.wizardReturnedValue = this.formID + 1;
            this.Close();
        }

        /// <summary>
        /// Each jump button records its target page and closes this form. No data is saved first
        /// because this page changes nothing.
        /// </summary>
        private void ButtonBlockName_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = WizardResult.wrBlockName;
            this.Close();
        }

        private void ButtonIOCount_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = WizardResult.wrIOCount;
            this.Close();
        }

        private void ButtonDataTypes_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = WizardResult.wrDataTypes;
            this.Close();
        }

        private void ButtonCCode_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = WizardResult.wrCCode;
            this.Close();
        }

        private void ButtonMenu_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = WizardResult.wrMenu;
            this.Close();
        }

    }
}
