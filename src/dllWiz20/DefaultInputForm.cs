/*
 * Base window for every wizard page: it enlarges the default font, scales the whole layout from
 * one text measurement, and places four navigation buttons at the bottom right, six page buttons
 * down the left side and a header label at the top. Derived pages set formID and labelHeader.Text,
 * then add their own controls using the scaled padding and size fields. Page buttons close the
 * modal dialog with DialogResult.Yes, Finish with OK and Cancel with Cancel; after a Yes the
 * caller reads wizardReturnedValue to learn which page to show next.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dllWiz20
{
    public class DefaultInputForm : System.Windows.Forms.Form
    {
        protected Button btnPrevious;
        protected Button btnNext;
        protected Button btnFinish;
        protected Button btnCancel;


        protected Button btnOverview;
        protected Button btnBlockName;
        protected Button btnIOCount;
        protected Button btnDataTypes;
        protected Button btnCCode;
        protected Button btnMenu;

        // Form header for quick idea where the user is
        protected System.Windows.Forms.Label labelHeader;

        private readonly Font fontForm;
        private readonly Font fontHeader;

        /// <summary>
        /// These start at the unscaled constants, and the constructor replaces them before any
        /// control is placed, so derived-class constructors, which run after this one, see the
        /// scaled values.
        /// </summary>
        protected int nhPadding = nPadding_;
        protected int nvPadding = nPadding_;

        protected const int nPadding_ = 5;

        protected int nLeftButtonWidth = nLeftButtonWidth_;
        protected int nLeftButtonHeight = nLeftButtonHeight_;

        protected int nDlgWidth = nDlgWidth_;
        protected int nDlgHeight = nDlgHeight_;

        protected WizardResult formID;
        /// <summary>
        /// The page the caller should open next, meaningful only after ShowDialog returns Yes; it
        /// starts as wrNothing.
        /// </summary>
        public WizardResult wizardReturnedValue;

        protected const int nLeftButtonWidth_ = 120;
        protected const int nLeftButtonHeight_ = 30;

        protected const int nDlgWidth_ = 685;
        protected const int nDlgHeight_ = 531;

        public DefaultInputForm()
        {
            wizardReturnedValue = WizardResult.wrNothing;

            var fontSize = Font.Size;
            fontSize += 2;
            fontForm = new Font(Font.Name, fontSize, Font.Style, Font.Unit);
            fontHeader = new Font(Font.Name, fontSize + 4, Font.Style, Font.Unit);
            Font = fontForm;

            // Measure my font options
            var sizeText = TextRenderer.MeasureText("< Previous", this.fontForm);

            // The scale factors compare the measured caption with a 75 x 17 reference, so the
            // layout grows with the font. Example: text measuring 90 x 17 gives fH = 1.2 and fV =
            // 1.0, hence 120 x 30 buttons, nhPadding 6, nvPadding 5 and an 822 x 531 window.
            double fH = sizeText.Width / 75.0;
            double fV = sizeText.Height / 17.0;

            int nButtonWide = (int)(100.0 * fH);
            int nButtonHigh = (int)(30.0 * fV);
            nhPadding = (int)(nPadding_ * fH);
            nvPadding = (int)(nPadding_ * fV);

            nLeftButtonWidth = (int)(nLeftButtonWidth_ * fH);
            nLeftButtonHeight = (int)(nLeftButtonHeight_ * fV);

            nDlgWidth = (int)(nDlgWidth_ * fH);
            nDlgHeight = (int)(nDlgHeight_ * fV);

            Size = new Size(nDlgWidth, nDlgHeight);

            // Handle our little buttons
            btnPrevious = new Button();
            btnNext = new Button();
            btnFinish = new Button();
            btnCancel = new Button();

            btnPrevious.Text = "< Previous";
            btnNext.Text = "Next >";
            btnFinish.Text = "Finish";
            btnCancel.Text = "Cancel";

            // The buttons are laid out from the right edge: slot k is k button-plus-padding widths
            // in, less a 4-padding margin. In the example, Previous lands at x = 822 - 4*126 - 24
            // = 294 and Cancel at 672, all at y = 531 - 30 - 55 = 446.
            btnPrevious.Location = new Point(nDlgWidth - (4 * (nButtonWide + nhPadding)) - (4 * nhPadding), nDlgHeight - nButtonHigh - (11 * nvPadding));
            btnNext.Location = new Point(nDlgWidth - (3 * (nButtonWide + nhPadding)) - (4 * nhPadding), nDlgHeight - nButtonHigh - (11 * nvPadding));
            btnFinish.Location = new Point(nDlgWidth - (2 * (nButtonWide + nhPadding)) - (4 * nhPadding), nDlgHeight - nButtonHigh - (11 * nvPadding));
            btnCancel.Location = new Point(nDlgWidth - (1 * (nButtonWide + nhPadding)) - (4 * nhPadding), nDlgHeight - nButtonHigh - (11 * nvPadding));

            btnPrevious.Size = new Size(nButtonWide, nButtonHigh);
            btnNext.Size = btnPrevious.Size;
            btnFinish.Size = btnPrevious.Size;
            btnCancel.Size = btnPrevious.Size;

            // Escape presses Cancel and Enter presses Finish, so the keyboard can end the wizard
            // from any page.
            this.CancelButton = btnCancel;
            this.AcceptButton = btnFinish;

            btnFinish.DialogResult = DialogResult.OK;
            btnCancel.DialogResult = DialogResult.Cancel;
            // Previous and Next both return Yes; the caller keeps showing pages while the result
            // is Yes and uses wizardReturnedValue to pick which one.
            btnPrevious.DialogResult = DialogResult.Yes;
            btnNext.DialogResult = DialogResult.Yes;

            btnPrevious.FlatStyle = FlatStyle.Standard;
            btnNext.FlatStyle = FlatStyle.Standard;
            btnFinish.FlatStyle = FlatStyle.Standard;
            btnCancel.FlatStyle = FlatStyle.Standard;

            this.Controls.Add(btnPrevious);
            this.Controls.Add(btnNext);
            this.Controls.Add(btnFinish);
            this.Controls.Add(btnCancel);

            // Button handling for an arbitrary next
            // Define the six buttons in our left-hand-side panel
            SetLeftButton(ref btnOverview, 1, "Overview");
            SetLeftButton(ref btnBlockName, 2, "Block Name");
            SetLeftButton(ref btnIOCount, 3, "Input/Output Count");
            SetLeftButton(ref btnDataTypes, 4, "Data Types");
            SetLeftButton(ref btnCCode, 5, "C Code");
            SetLeftButton(ref btnMenu, 6, "Block Menu");

            // We use these button(s) as an request for us to completely save work and continue elsewhere
            btnOverview.DialogResult = DialogResult.Yes;
            btnBlockName.DialogResult = DialogResult.Yes;
            btnIOCount.DialogResult = DialogResult.Yes;
            btnDataTypes.DialogResult = DialogResult.Yes;
            btnCCode.DialogResult = DialogResult.Yes;
            btnMenu.DialogResult = DialogResult.Yes;

            this.Controls.Add(btnOverview);
            this.Controls.Add(btnBlockName);
            this.Controls.Add(btnIOCount);
            this.Controls.Add(btnDataTypes);
            this.Controls.Add(btnCCode);
            this.Controls.Add(btnMenu);

            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;

            this.ControlBox = false;

            // Form header formatting for quick understanding
            labelHeader = new Label();
            // The header sits at y = 8 * nvPadding, 40 in the example, with height 40 * fV, ending
            // just above the first left button at y = 90.
            labelHeader.Location = new Point(4 * nhPadding, 8 * nvPadding);
            labelHeader.Size = new Size(nDlgWidth - (10 * nhPadding), (int)(40.0 * fV));
            labelHeader.Font = fontHeader;

            this.Controls.Add(labelHeader);
        }

        /// <summary>
        /// Used to streamline some parameter setting calls to create default display buttons
        /// </summary>
        private void SetLeftButton(ref Button btn, int nOrder, string sCaption)
        {
            // The ref parameter lets this assign the new Button straight into the caller's field.
            // Buttons stack at y = (nOrder + 2) * nLeftButtonHeight, so with a height of 30, order
            // 1 sits at 90 and order 6 at 240.
            btn = new Button();
            btn.Text = sCaption;
            btn.Location = new Point(4 * nhPadding, (nOrder * nLeftButtonHeight) + (2 * nLeftButtonHeight));
            btn.Size = new Size(nLeftButtonWidth, nLeftButtonHeight);
            // Flat, borderless buttons with a silver hover colour; derived pages mark their own
            // entry by setting its BackColor.
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            btn.FlatAppearance.MouseOverBackColor = Color.Silver;
            btn.TextAlign = ContentAlignment.MiddleLeft;
        }
    }
}
