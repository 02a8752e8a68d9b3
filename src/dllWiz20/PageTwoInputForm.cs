/*
 * Second wizard page, where the user edits the base function name and the block name shown on the
 * placed block. Both text boxes are filled from the shared replacements dictionary when the form
 * is shown and written back when each box loses focus. Each navigation handler sets
 * wizardReturnedValue to its target page and closes the dialog; the base class gives those buttons
 * DialogResult.Yes, so the wizard loop reads that value to choose the next page. Finish and Cancel
 * keep their base-class results and need no handler here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

// Yes, the namespace is the same across all of the form-related files
namespace dllWiz20
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class PageTwoInputForm : DefaultInputForm
    {
        /// <summary>
        /// The same dictionary object the wizard and the other pages hold, so edits here reach them
        /// without copying back.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> replacementsDictionary;

        private System.Windows.Forms.TextBox tboxBaseName;
        private System.Windows.Forms.TextBox tboxBlockName;

        private System.Windows.Forms.Label labelOverview;
        private System.Windows.Forms.Label labelOverviewFunctionName;
        private System.Windows.Forms.Label labelOverviewBlockName;
        private System.Windows.Forms.Label labelOverviewBottom;

        public PageTwoInputForm(ref Dictionary<string, string> rD)
        {
            replacementsDictionary = rD;
            // With formID set to wrBlockName, Previous goes to formID - 1 (wrOverview) and Next to
            // formID + 1 (wrIOCount), which relies on the enum values being consecutive.
            formID = WizardResult.wrBlockName;

            labelHeader.Text = "Block and Base Function Name";
            // The page's own left button is highlighted and disabled, so it cannot navigate to
            // itself and gets no Click handler.
            btnBlockName.BackColor = Color.Silver;

            btnPrevious.Click += ButtonPrevious_Click;
            btnNext.Click     += ButtonNext_Click;
            btnOverview.Click += ButtonOverview_Click;
            btnIOCount.Click  += ButtonIOCount_Click;
            btnDataTypes.Click += ButtonDataTypes_Click;
            btnCCode.Click    += ButtonCCode_Click;
            btnMenu.Click     += ButtonMenu_Click;

            btnBlockName.Enabled = false;

            labelOverviewFunctionName = new Label();
            // Content starts right of the left column at x = 8 * nhPadding + nLeftButtonWidth,
            // with rows placed in multiples of nLeftButtonHeight. With a height of 30 and
            // nvPadding 5, the labels sit at y = 90, 150, 225 and 285 and the text boxes at 115
            // and 250.
            labelOverviewFunctionName.Location = new Point(8 * nhPadding + nLeftButtonWidth, 3 * nLeftButtonHeight);
            labelOverviewFunctionName.Size = new Size(nDlgWidth - 13 * nhPadding - nLeftButtonWidth, nLeftButtonHeight - nvPadding);
            this.Controls.Add(labelOverviewFunctionName);

            labelOverview = new Label();
            labelOverview.Location = new Point(8 * nhPadding + nLeftButtonWidth, 5 * nLeftButtonHeight);
            labelOverview.Size = new Size(nDlgWidth - 13 * nhPadding - nLeftButtonWidth, 2 * nLeftButtonHeight + nvPadding);
            this.Controls.Add(labelOverview);

            labelOverviewBlockName = new Label();
            labelOverviewBlockName.Location = new Point(8 * nhPadding + nLeftButtonWidth, 7 * nLeftButtonHeight + 3 * nvPadding);
            labelOverviewBlockName.Size = new Size(nDlgWidth - 13 * nhPadding - nLeftButtonWidth, nLeftButtonHeight - nvPadding);
            this.Controls.Add(labelOverviewBlockName);

            labelOverviewBottom = new Label();
            labelOverviewBottom.Location = new Point(8 * nhPadding + nLeftButtonWidth, 9 * nLeftButtonHeight + 3 * nvPadding);
            labelOverviewBottom.Size = new Size(nDlgWidth - 13 * nhPadding - nLeftButtonWidth, 2 * nLeftButtonHeight + nvPadding);
            this.Controls.Add(labelOverviewBottom);

            tboxBaseName = new TextBox();
            tboxBlockName = new TextBox();

            tboxBaseName.Location = new Point(10 * nhPadding + nLeftButtonWidth, 4 * nLeftButtonHeight - nvPadding);
            tboxBaseName.Size = new Size(3 * nLeftButtonWidth, nLeftButtonHeight);
            this.Controls.Add(tboxBaseName);
            // BringToFront keeps the text box drawn over any label whose bounds it overlaps.
            tboxBaseName.BringToFront();

            tboxBlockName.Location = new Point(10 * nhPadding + nLeftButtonWidth, 8 * nLeftButtonHeight + 2 * nvPadding);
            tboxBlockName.Size = new Size(3 * nLeftButtonWidth, nLeftButtonHeight);
            this.Controls.Add(tboxBlockName);
            tboxBlockName.BringToFront();

            tboxBaseName.Leave += tboxBaseName_Leave;
            tboxBlockName.Leave += tboxBlockName_Leave;

            this.Shown += PageTwoInputForm_Shown;

            labelOverviewFunctionName.Text = "Base Function Name";
            labelOverview.Text = "The base function name must be a legal 'C' identifier. That is, only alphanumerics and underscore are allowed. The name cannot start with a number";
            labelOverviewBlockName.Text = "Block Name";
            labelOverviewBottom.Text = "The block name can consist of any character. This name appears on the block after it is placed in the diagram.";
        }

        private void PageTwoInputForm_Shown(object sender, EventArgs e)
        {
            // The indexer throws if either key is missing; RunStarted seeds both before it creates
            // this page.
            tboxBaseName.Text = replacementsDictionary["$IDC_BASE_NAME$"];
            tboxBlockName.Text = replacementsDictionary["$IDC_BLOCK_NAME$"];
        }

        private void tboxBaseName_Leave(object sender, EventArgs e)
        {
            // Leave fires when focus moves off the box, for example to a clicked navigation
            // button. The value is stored when it differs from the old one, or added if the key is
            // absent.
            if (replacementsDictionary.TryGetValue("$IDC_BASE_NAME$", out var oldName))
            {
                if (oldName != tboxBaseName.Text)
                {
                    replacementsDictionary.Remove("$IDC_BASE_NAME$");
                    replacementsDictionary["$IDC_BASE_NAME$"] = tboxBaseName.Text;
                }
            }
            else
            {
                replacementsDictionary["$IDC_BASE_NAME$"] = tboxBaseName.Text;
            }
        }

        private void tboxBlockName_Leave(object sender, EventArgs e)
        {
            // Same rule as for the base name. An empty block name is stored as it is and later
            // selects the $NO_BLOCK_NAME$ flag.
            if (replacementsDictionary.TryGetValue("$IDC_BLOCK_NAME$", out var oldName))
            {
                if (oldName != tboxBlockName.Text)
                {
                    replacementsDictionary.Remove("$IDC_BLOCK_NAME$");
                    replacementsDictionary["$IDC_BLOCK_NAME$"] = tboxBlockName.Text;
                }
            }
            else
            {
                replacementsDictionary["$IDC_BLOCK_NAME$"] = tboxBlockName.Text;
            }
        }

        private void ButtonPrevious_Click(object sender, EventArgs e)
        {
            // Assigned before Close, so the value is in place when ShowDialog returns to the
            // wizard loop.
            wizardReturnedValue = formID - 1;
            Close();
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            wizardReturnedValue = formID + 1;
            Close();
        }

        private void ButtonOverview_Click(object sender, EventArgs e)
        {
            wizardReturnedValue = WizardResult.wrOverview;
            Close();
        }

        private void ButtonIOCount_Click(object sender, EventArgs e)
        {
            wizardReturnedValue = WizardResult.wrIOCount;
            Close();
        }

        private void ButtonDataTypes_Click(object sender, EventArgs e)
        {
            wizardReturnedValue = WizardResult.wrDataTypes;
            Close();
        }


        private void ButtonCCode_Click(object sender, EventArgs e)
        {
            wizardReturnedValue = WizardResult.wrCCode;
            Close();
        }

        private void ButtonMenu_Click(object sender, EventArgs e)
        {
            wizardReturnedValue = WizardResult.wrMenu;
            Close();
        }
    }
}
