/*
 * Edits the block's input and output port labels, kept in the shared replacements dictionary as a
 * count plus a delimited label string for each side. On Shown, each ListView is cleared, given one
 * column and filled by PopulateListView from the stored string. On FormClosing, GatherListViewData
 * rebuilds the count and the string from the current items, and the closing handler replaces the
 * four dictionary entries. In between, New, Delete, Up and Down change the lists in place, and
 * each is followed by UpdateButtonsStatus, which refreshes the count labels and enables only the
 * moves the current selection allows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace dllWiz20 {
    public class PageThreeInputForm : DefaultInputForm {
        /// <summary>
        /// Holds the caller's dictionary object by reference, so the closing handler's replacements
        /// land in that same object.
        /// </summary>
        Dictionary<string,string> replacementsDictionary;

        private ListView listInput;
        private ListView listOutput;
        private Button btnInputNew;
        private Button btnInputDel;
        private Button btnInputUp;
        private Button btnInputDown;
        private Button btnOutputNew;
        private Button btnOutputDel;
        private Button btnOutputUp;
        private Button btnOutputDown;
        private Label labelInputCount;
        private Label labelOutputCount;

        public PageThreeInputForm(ref Dictionary<string,string> rD) {
            replacementsDictionary = rD;

            // Previous and Next compute their targets by subtracting or adding one to this value.
            this.formID = WizardResult.wrIOCount;

            this.labelHeader.Text = "Input/Output Port Count";
            this.btnIOCount.BackColor = System.Drawing.Color.Silver;

            this.btnPrevious.Click += this.ButtonPrevious_Click;
            this.btnNext.Click += this.ButtonNext_Click;
            btnOverview.Click += this.ButtonOverview_Click;
            btnBlockName.Click += this.ButtonBlockName_Click;
            btnDataTypes.Click += this.ButtonDataTypes_Click;
            btnCCode.Click += this.ButtonCCode_Click;
            btnMenu.Click += this.ButtonMenu_Click;

            // This page's own navigation button is highlighted and disabled, while Previous and
            // Next both stay active.
            this.btnIOCount.Enabled = false;

            // Every output control is its input counterpart moved down by 5 * nLeftButtonHeight +
            // 3 * nvPadding. For example, the captions are at 3H and 8H+3v, and the lists are at
            // 4H+v and 9H+4v.
            Label labelInputs = new Label(){
                Text = "Block Inputs",
                Location = new System.Drawing.Point((8 * nhPadding) + nLeftButtonWidth, (3 * nLeftButtonHeight)),
                Size = new System.Drawing.Size(nLeftButtonWidth, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleLeft
                };
            Label labelOutputs = new Label(){
                Text = "Block Outputs",
                Location = new System.Drawing.Point((8 * nhPadding) + nLeftButtonWidth, (3 + 5) * nLeftButtonHeight + (3 * nvPadding)),
                Size = new System.Drawing.Size(nLeftButtonWidth, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleLeft
                };
            // The caption ends at 8 nhPadding plus two button widths, so the count box starts one
            // nhPadding to its right.
            this.labelInputCount = new Label(){
                Location = new System.Drawing.Point((9 * nhPadding) + (2 * nLeftButtonWidth), (3 * nLeftButtonHeight)),
                Size = new System.Drawing.Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleLeft,
                BorderStyle = BorderStyle.FixedSingle
                };
            this.labelInputCount.BringToFront();
            this.labelOutputCount = new Label(){
                Location = new System.Drawing.Point((9 * nhPadding) + (2 * nLeftButtonWidth), (3 + 5) * nLeftButtonHeight + (3 * nvPadding)),
                Size = new System.Drawing.Size(2 * nLeftButtonHeight, nLeftButtonHeight),
                TextAlign = ContentAlignment.MiddleLeft,
                BorderStyle = BorderStyle.FixedSingle
                };
            this.labelOutputCount.BringToFront();

            // Delete ends at 9 nhPadding + 4 button widths, which is the right edge of the list (x
            // at 9h+W, width 3W). New ends one nhPadding to its left, so the pair is right-aligned
            // above the list.
            this.btnInputNew = new Button(){
                Text = "New",
                Location = new System.Drawing.Point((9 * nhPadding) + (4 * nLeftButtonWidth) - (4 * nLeftButtonHeight) - nhPadding, (3 * nLeftButtonHeight)),
                Size = new System.Drawing.Size(2 * nLeftButtonHeight, nLeftButtonHeight)
            };
            this.btnOutputNew = new Button(){
                Text = "New",
                Location = new System.Drawing.Point((9 * nhPadding) + (4 * nLeftButtonWidth) - (4 * nLeftButtonHeight) - nhPadding, (3 + 5) * nLeftButtonHeight + (3 * nvPadding)),
                Size = new System.Drawing.Size(2 * nLeftButtonHeight, nLeftButtonHeight)
            };
            this.btnInputDel = new Button(){
                Text = "Delete",
                Location = new System.Drawing.Point((9 * nhPadding) + (4 * nLeftButtonWidth) - (2 * nLeftButtonHeight), (3 * nLeftButtonHeight)),
                Size = new System.Drawing.Size(2 * nLeftButtonHeight, nLeftButtonHeight)
            };
            this.btnOutputDel = new Button(){
                Text = "Delete",
                Location = new System.Drawing.Point((9 * nhPadding) + (4 * nLeftButtonWidth) - (2 * nLeftButtonHeight), (3 + 5) * nLeftButtonHeight + (3 * nvPadding)),
                Size = new System.Drawing.Size(2 * nLeftButtonHeight, nLeftButtonHeight)
            };

            // Up and Down form a column one nhPadding right of the list. Up is level with the
            // list's top, and Down is one button height plus one padding lower.
            this.btnInputUp = new Button(){
                Text = "Up",
                Location = new System.Drawing.Point((9 * nhPadding) + (4 * nLeftButtonWidth) + nhPadding, (4 * nLeftButtonHeight) + nvPadding),
                Size = new System.Drawing.Size(2 * nLeftButtonHeight, nLeftButtonHeight)
            };
            this.btnOutputUp = new Button(){
                Text = "Up",
                Location = new System.Drawing.Point((9 * nhPadding) + (4 * nLeftButtonWidth) + nhPadding, (4 + 5) * nLeftButtonHeight + (4 * nvPadding)),
                Size = new System.Drawing.Size(2 * nLeftButtonHeight, nLeftButtonHeight)
            };
            this.btnInputDown = new Button(){
                Text = "Down",
                Location = new System.Drawing.Point((9 * nhPadding) + (4 * nLeftButtonWidth) + nhPadding, (5 * nLeftButtonHeight) + (2 * nvPadding)),
                Size = new System.Drawing.Size(2 * nLeftButtonHeight, nLeftButtonHeight)
            };
            this.btnOutputDown = new Button(){
                Text = "Down",
                Location = new System.Drawing.Point((9 * nhPadding) + (4 * nLeftButtonWidth) + nhPadding, (5 + 5) * nLeftButtonHeight + (5 * nvPadding)),
                Size = new System.Drawing.Size(2 * nLeftButtonHeight, nLeftButtonHeight)
            };
            // Each list is three button widths wide and four button heights tall.
            this.listInput = new ListView(){
                Bounds = new Rectangle(new Point((9 * nhPadding) + nLeftButtonWidth, (4 * nLeftButtonHeight) + nvPadding), new Size(3 * nLeftButtonWidth, 4 * nLeftButtonHeight))
            };
            this.listOutput = new ListView(){
                Bounds = new Rectangle(new Point((9 * nhPadding) + nLeftButtonWidth, (5 + 4) * nLeftButtonHeight + (4 * nvPadding)), new Size(3 * nLeftButtonWidth, 4 * nLeftButtonHeight))
            };
            this.Controls.Add(labelInputs);
            this.Controls.Add(labelOutputs);
            this.Controls.Add(this.btnInputNew);
            this.Controls.Add(this.btnOutputNew);
            this.Controls.Add(this.btnInputDel);
            this.Controls.Add(this.btnOutputDel);
            this.Controls.Add(this.btnInputUp);
            this.Controls.Add(this.btnOutputUp);
            this.Controls.Add(this.btnInputDown);
            this.Controls.Add(this.btnOutputDown);
            this.Controls.Add(this.listInput);
            this.Controls.Add(this.listOutput);
            this.Controls.Add(this.labelInputCount);
            this.Controls.Add(this.labelOutputCount);

            // Selection changes drive UpdateButtonsStatus, so Up, Down and Delete follow whichever
            // row is highlighted.
            this.listInput.SelectedIndexChanged += this.ListInput_SelectedIndexChanged;

            this.listOutput.SelectedIndexChanged += this.ListOutput_SelectedIndexChanged;

            this.Shown += this.PageThreeInputForm_Shown;

            // Saving happens only on FormClosing, which Close() raises, so every navigation
            // handler stores the lists.
            this.FormClosing += this.PageThreeInputForm_Closing;

            this.btnInputNew.Click += this.ButtonInputNew_Click;
            this.btnInputDel.Click += this.ButtonInputDel_Click;
            this.btnInputUp.Click += this.ButtonInputUp_Click;
            this.btnInputDown.Click += this.ButtonInputDown_Click;
            this.btnOutputNew.Click += this.ButtonOutputNew_Click;
            this.btnOutputDel.Click += this.ButtonOutputDel_Click;
            this.btnOutputUp.Click += this.ButtonOutputUp_Click;
            this.btnOutputDown.Click += this.ButtonOutputDown_Click;

        }

        private void 
        PageThreeInputForm_Shown(System.Object sender, System.EventArgs e) {
            // The indexer throws KeyNotFoundException if either count or label key is missing, so
            // all four entries must exist before the form is shown.
            string sCount = replacementsDictionary["$IDC_INPUT_COUNT$"];
            string sData = replacementsDictionary["$INPUT_LABEL_NAMES$"];
            // ListView.Clear removes both items and columns. The column is therefore added again
            // on each show, and the rows are rebuilt from the dictionary instead of being appended
            // to old ones.
            this.listInput.Clear();
            this.listInput.Columns.Add("Input Label", (2 * nLeftButtonWidth), HorizontalAlignment.Left);
            this.PopulateListView(ref this.listInput, ref sCount, ref sData);

            sCount = replacementsDictionary["$IDC_OUTPUT_COUNT$"];
            sData = replacementsDictionary["$OUTPUT_LABEL_NAMES$"];
            this.listOutput.Clear();
            this.listOutput.Columns.Add("Output Label", (2 * nLeftButtonWidth), HorizontalAlignment.Left);
            this.PopulateListView(ref this.listOutput, ref sCount, ref sData);

            this.UpdateButtonsStatus();
        }

        // Populate the list view from the dictionary data
        private void
        PopulateListView(ref ListView listView, ref string sCount, ref string sData) {
          // Details view is needed for the column to appear. LabelEdit lets the user rename a row
          // in place.
          listView.View = View.Details;
          listView.LabelEdit = true;
          listView.AllowColumnReorder = true;
          listView.FullRowSelect = true;
          listView.GridLines = true;
          listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
          // With MultiSelect off, at most one row is selected, which is what lets Up, Down and
          // UpdateButtonsStatus read only index 0. HideSelection off keeps the highlight visible
          // while a button has focus.
          listView.MultiSelect = false;
          listView.HideSelection = false;

          // Both the quote and the comma are separators, and empty tokens are skipped. For
          // example, "a","%~&","b", splits into "", "a", "", "", "%~&", "", "", "b", "", "", which
          // gives the rows a, an empty label, and b.
          char[] delimiters = ("\",").ToCharArray();
          string[] strings = sData.Split(delimiters);
          foreach (string sTemp in strings) {
              if ("" != sTemp)
              {
                  ListViewItem item;
                  // The "%~&" token is what GatherListViewData writes for an empty label. Mapping
                  // it back to "" preserves empty rows that the empty-token skip would otherwise
                  // drop.
                  if ("%~&" == sTemp) {
                      item = new ListViewItem("");
                  }
                  else {
                      item = new ListViewItem(sTemp);
                  }
                  // Loaded rows get the same LightCyan background as rows created by
                  // HandleNewButton.
                  item.BackColor = System.Drawing.Color.LightCyan;
                  listView.Items.Add(item);
              }
          }
        }

        // Create a delimited string representing the entire list view
        // and keep track of the the number of items
        private void 
        GatherListViewData(ref ListView listView, out string sCount, out string sData) {
            // Example: rows "In1" and "" give sCount "2" and sData "In1","%~&", with quotes around
            // each label and a comma after each one. An empty list gives "0" and "".
            int nCount = listView.Items.Count;
            sCount = nCount.ToString();
            sData = "";
            foreach (var item in listView.Items) {
                string sTemp = ((ListViewItem)item).Text;
                // An empty label becomes the marker because PopulateListView ignores empty tokens.
                // Without the marker, the row would disappear on reload.
                if ("" == sTemp) { sTemp = "%~&"; }
                sData += "\"" + sTemp + "\"";
                sData += ",";
            }
        }

        private void
        PageThreeInputForm_Closing(System.Object sender, FormClosingEventArgs e) {
            // Copy from the view back into the dictionary
            string sCount;
            string sData; 

            // Remove comes before Add because Dictionary.Add throws ArgumentException for an
            // existing key, while Remove on a missing key just returns false.
            this.GatherListViewData(ref this.listInput, out sCount, out sData);
            replacementsDictionary.Remove("$IDC_INPUT_COUNT$");
            replacementsDictionary.Remove("$INPUT_LABEL_NAMES$");
            replacementsDictionary.Add("$IDC_INPUT_COUNT$", sCount);
            replacementsDictionary.Add("$INPUT_LABEL_NAMES$", sData);
            sCount = sData = "";

            this.GatherListViewData(ref this.listOutput, out sCount, out sData);
            replacementsDictionary.Remove("$IDC_OUTPUT_COUNT$");
            replacementsDictionary.Remove("$OUTPUT_LABEL_NAMES$");
            replacementsDictionary.Add("$IDC_OUTPUT_COUNT$", sCount);
            replacementsDictionary.Add("$OUTPUT_LABEL_NAMES$", sData);
        }

        private void 
        UpdateButtonsStatus() {
            // InputListView
            int nCount = this.listInput.Items.Count;
            this.labelInputCount.Text = nCount.ToString();
            System.Windows.Forms.ListView.SelectedIndexCollection indexes = this.listInput.SelectedIndices;
            if (indexes.Count == 0)
            {
                this.btnInputUp.Enabled = false;
                this.btnInputDown.Enabled = false;
                this.btnInputDel.Enabled = false;
            }
            else
            {
                // Example: with 3 rows and index 2 selected, Up is enabled and Down is disabled,
                // since 2 equals 3 - 1. Delete is enabled whenever a row is selected, because a
                // selection implies at least one row.
                this.btnInputUp.Enabled = (0 != indexes[0]);
                this.btnInputDown.Enabled = ((nCount - 1) != indexes[0]);
                this.btnInputDel.Enabled = (0 != nCount);
            }

            // OutputListView
            nCount = this.listOutput.Items.Count;
            this.labelOutputCount.Text = nCount.ToString();
            indexes = listOutput.SelectedIndices;
            if (indexes.Count == 0)
            {
                this.btnOutputUp.Enabled = false;
                this.btnOutputDown.Enabled = false;
                this.btnOutputDel.Enabled = false;
            }
            else
            {
                this.btnOutputUp.Enabled = (0 != indexes[0]);
                this.btnOutputDown.Enabled = ((nCount - 1) != indexes[0]);
                this.btnOutputDel.Enabled = (0 != nCount);
            }
        }

        private void 
        ListInput_SelectedIndexChanged(System.Object sender, System.EventArgs e) {
            this.UpdateButtonsStatus();
        }

        private void
        ListOutput_SelectedIndexChanged(System.Object sender, System.EventArgs e) {
            this.UpdateButtonsStatus();            
        }

        private void 
        ListInput_Leave(System.Object sender, System.EventArgs e) {
            this.listInput.SelectedItems.Clear();
            this.UpdateButtonsStatus();
        }

        private void
        ListOutput_Leave(System.Object sender, System.EventArgs e) {
            this.listOutput.SelectedItems.Clear();
            this.UpdateButtonsStatus();            
        }

        private void
        HandleNewButton(ref ListView listView, Boolean isInput) {
            // The new label is the prefix plus the count plus one. For example, with two inputs
            // already present, the new row is "In3".
            int nCount = listView.Items.Count;
            string sString;
            if (isInput) { sString = "In"; } 
            else { sString = "Out"; }
            sString += (nCount + 1).ToString();
            ListViewItem item = new ListViewItem(sString);
            item.BackColor = System.Drawing.Color.LightCyan;
            // The row is marked selected before it is added. Its index equals the old count, so
            // EnsureVisible(nCount) scrolls to it, and Select() gives the list focus.
            item.Selected = true;
            listView.Items.Add(item);
            listView.EnsureVisible(nCount);
            listView.Select();
        }

        private void
        HandleDelButton(ref ListView listView) {
            // With MultiSelect off, at most one row is selected, so this loop removes one row or
            // none.
            foreach (ListViewItem item in listView.SelectedItems)
                listView.Items.Remove(item);
        }
	    
        private void
        HandleUpButton(ref ListView listView) {
            ListView.SelectedListViewItemCollection items = listView.SelectedItems;
            ListView.SelectedIndexCollection indexes = listView.SelectedIndices;
            // Returns early when nothing is selected or the row is already first, which matches
            // the Up button being disabled in those states.
            if (indexes.Count == 0)
                return;
            int index = indexes[0] - 1;
            if (index < 0)
                return;
            ListViewItem item = items[0];
            // The row is moved by removing it and inserting it one slot earlier. The selection is
            // then set to the new index, so the same row stays highlighted. For example, selecting
            // index 2 moves the row to index 1.
            listView.Items.Remove(items[0]);
            listView.Items.Insert(index, item);
            listView.SelectedIndices.Clear();
            listView.SelectedIndices.Add(index);
            listView.EnsureVisible(index);
            listView.Select();
        }
	
        private void
        HandleDownButton(ref ListView listView) {
            ListView.SelectedListViewItemCollection items = listView.SelectedItems;
            ListView.SelectedIndexCollection indexes = listView.SelectedIndices;
            int itemCount = listView.Items.Count;
            if (indexes.Count == 0)
                return;
            // Example: with 3 rows and index 1 selected, the target is 2. After removal only two
            // rows remain, so Insert at 2 appends the row at the end.
            int index = indexes[0] + 1;
            if (index >= itemCount)
                return;
            ListViewItem item = items[0];
            listView.Items.Remove(items[0]);
            listView.Items.Insert(index, item);
            listView.SelectedIndices.Clear();
            listView.SelectedIndices.Add(index);
            listView.EnsureVisible(index);
            listView.Select();
        }

        
        private void
        ButtonInputNew_Click(System.Object sender, System.EventArgs e) {
            // Each list button handler calls UpdateButtonsStatus after its change, so the counts
            // and the enabled buttons match the new list.
            this.HandleNewButton(ref this.listInput, true);
            this.UpdateButtonsStatus();
        }

        private void
        ButtonInputDel_Click(System.Object sender, System.EventArgs e) {
            this.HandleDelButton(ref this.listInput);
            this.UpdateButtonsStatus();
        }

        private void
        ButtonInputUp_Click(System.Object sender, System.EventArgs e) {
            this.HandleUpButton(ref this.listInput);
            this.UpdateButtonsStatus();
        }

        private void
        ButtonInputDown_Click(System.Object sender, System.EventArgs e) {
            this.HandleDownButton(ref this.listInput);
            this.UpdateButtonsStatus();
        }
        
        private void
        ButtonOutputNew_Click(System.Object sender, System.EventArgs e) {
            this.HandleNewButton(ref this.listOutput, false);
            this.UpdateButtonsStatus();
        }

        private void
        ButtonOutputDel_Click(System.Object sender, System.EventArgs e) {
            this.HandleDelButton(ref this.listOutput);
            this.UpdateButtonsStatus();
        }

        private void
        ButtonOutputUp_Click(System.Object sender, System.EventArgs e) {
            this.HandleUpButton(ref this.listOutput);
            this.UpdateButtonsStatus();
        }

        private void
        ButtonOutputDown_Click(System.Object sender, System.EventArgs e) {
            this.HandleDownButton(ref this.listOutput);
            this.UpdateButtonsStatus();
        }

        private void
        ButtonPrevious_Click(System.Object sender, System.EventArgs e) {
          // The targets are the WizardResult members numerically just before and just after
          // wrIOCount.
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
            // handler then saves both lists.
            this.wizardReturnedValue = WizardResult.wrOverview;
            this.Close();
        }

        private void
        ButtonBlockName_Click(System.Object sender, System.EventArgs e) {
            this.wizardReturnedValue = WizardResult.wrBlockName;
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
