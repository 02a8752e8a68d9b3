/*
 * Runs the wizard when a project is created from the template: RunStarted seeds default
 * substitution values, then shows six page dialogs in a loop, and all of them read and write the
 * same replacements dictionary. Each page that returns Yes names the next page through
 * wizardReturnedValue; Finish ends the loop, while Cancel deletes the destination directory and
 * aborts with WizardCancelledException. After the loop, RunStarted turns the collected values into
 * the flag and list keys the template files use. ShouldAddProjectItem then relies on the
 * custom-dialog choice recorded in RunStarted to keep or drop the two dialog source files.
 */
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.IO;

// Yes, the namespace is the same across all of the form-related files
namespace dllWiz20
{
    public class DllWiz20Implementation : IWizard
    {
        // This wizard pops up several forms before finally starting the solution.
        // This is accomplished in Microsoft.VisualStudio.TemplateWizard.IWizard.RunStarted
        // If the user cancels at any time, the solution project is removed from the solution.
        private PageOneInputForm inputFormOne;
        private PageTwoInputForm inputFormTwo;
        private PageThreeInputForm inputFormThree;
        private PageFourInputForm inputFormFour;
        private PageFiveInputForm inputFormFive;
        private PageSixInputForm inputFormSix;

        /// <summary>
        /// Set by RunStarted from the presence of $IDC_WANT_CUSTOM_DIALOG$; it is false until then.
        /// </summary>
        private bool isCustomDialog;

        /// <summary>
        /// The remaining IWizard callbacks need no work here.
        /// </summary>
        public void BeforeOpeningFile(ProjectItem projectItem)
        {
        }

        public void ProjectFinishedGenerating(Project project)
        {
        }

        public void ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
        }

        public void RunFinished()
        {
        }

        public void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            // Starts as Yes, so if an exception occurs before any dialog returns, the cancel
            // branch below is skipped and the post-processing still runs.
            System.Windows.Forms.DialogResult eDialogResult = DialogResult.Yes;
            Icon iconAssociated;
            string sTitle;

            try
            {
                // Get an icon file used for all of the forms
                iconAssociated = Icon.ExtractAssociatedIcon(Assembly.GetExecutingAssembly().Location);

                // All defaults share one try: Add throws ArgumentException on an existing key,
                // which also skips every Add after the duplicate.
                try
                {
                    // Base name for each function
                    // The Initialize, Run, Terminate etc get this name affixed with an underscore
                    replacementsDictionary.Add("$IDC_BASE_NAME$", "myFunc");

                    // Block name in graphical editor
                    replacementsDictionary.Add("$IDC_BLOCK_NAME$", "my block\\n2nd line");

                    // Block menu names
                    replacementsDictionary.Add("$IDC_L1_MENU_NAME$", "My Blocks");
                    replacementsDictionary.Add("$IDC_L2_MENU_NAME$", "My Block Category");
                    replacementsDictionary.Add("$IDC_L3_MENU_NAME$", "My Block");

                    // Input/output label names
                    replacementsDictionary.Add("$GENERATE_INPUT_LABEL_NAMES$", "");
                    replacementsDictionary.Add("$GENERATE_OUTPUT_LABEL_NAMES$", "");

                    // Number of inputs and outputs
                    replacementsDictionary.Add("$IDC_INPUT_COUNT$", "1");
                    replacementsDictionary.Add("$IDC_OUTPUT_COUNT$", "1");

                    // Default label names, formatted later in PrepareLabelNames
                    replacementsDictionary.Add("$INPUT_LABEL_NAMES$", "\"In1\"");
                    replacementsDictionary.Add("$OUTPUT_LABEL_NAMES$", "\"Out1\"");

                    // Default C-Code Tab text for the solution. The user can edit, but generally is a dummy test such as below
                    replacementsDictionary.Add("$CG_INCLUDE$", "#include \\\"myfile.h\\\"");
                    replacementsDictionary.Add("$CG_INIT$", "  myFuncInit(&myStruct%d);\\n");
                    replacementsDictionary.Add("$CG_PORT_REF$", "myStruct%d.output[%d]");
                }
                catch (ArgumentException)
                {
                    // This is meant to catch any name duplications during development at runtime in the forms chain
                    _ = MessageBox.Show("An element already exists in the dictionary");
                }

                // Create the forms
                inputFormOne = new PageOneInputForm(ref replacementsDictionary);
                inputFormTwo = new PageTwoInputForm(ref replacementsDictionary);
                inputFormThree = new PageThreeInputForm(ref replacementsDictionary);
                inputFormFour = new PageFourInputForm(ref replacementsDictionary);
                inputFormFive = new PageFiveInputForm(ref replacementsDictionary);
                inputFormSix = new PageSixInputForm(ref replacementsDictionary);

                // All forms share these properties
                sTitle = "Pelrolia Embed DLL Wizard - " + replacementsDictionary["$projectname$"];
                inputFormOne.Text = sTitle;
                inputFormTwo.Text = sTitle;
                inputFormThree.Text = sTitle;
                inputFormFour.Text = sTitle;
                inputFormFive.Text = sTitle;
                inputFormSix.Text = sTitle;

                inputFormOne.Icon = iconAssociated;
                inputFormTwo.Icon = iconAssociated;
                inputFormThree.Icon = iconAssociated;
                inputFormFour.Icon = iconAssociated;
                inputFormFive.Icon = iconAssociated;
                inputFormSix.Icon = iconAssociated;

                eDialogResult = DialogResult.Yes;

                // A modal form closed through DialogResult is hidden rather than disposed, so each
                // page instance can be shown again as the user moves back and forth. The loop
                // continues only while a page returns Yes; OK from Finish or Cancel ends it.
                WizardResult iReturnVal = WizardResult.wrOverview;
                while (DialogResult.Yes == eDialogResult)
                {
                    switch (iReturnVal)
                    {
                        case WizardResult.wrOverview:
                            eDialogResult = inputFormOne.ShowDialog();
                            if (DialogResult.Yes == eDialogResult)
                            {
                                iReturnVal = inputFormOne.wizardReturnedValue;
                            }

                            break;

                        case WizardResult.wrBlockName:
                            eDialogResult = inputFormTwo.ShowDialog();
                            if (DialogResult.Yes == eDialogResult)
                            {
                                iReturnVal = inputFormTwo.wizardReturnedValue;
                            }

                            break;

                        case WizardResult.wrIOCount:
                            eDialogResult = inputFormThree.ShowDialog();
                            if (DialogResult.Yes == eDialogResult)
                            {
                                iReturnVal = inputFormThree.wizardReturnedValue;
                            }

                            break;

                        case WizardResult.wrDataTypes:
                            eDialogResult = inputFormFour.ShowDialog();
                            if (DialogResult.Yes == eDialogResult)
                            {
                                iReturnVal = inputFormFour.wizardReturnedValue;
                            }

                            break;

                        case WizardResult.wrCCode:
                            eDialogResult = inputFormFive.ShowDialog();

                            if (DialogResult.Yes == eDialogResult)
                            {
                                iReturnVal = inputFormFive.wizardReturnedValue;
                            }

                            break;

                        case WizardResult.wrMenu:
                            eDialogResult = inputFormSix.ShowDialog();

                            if (DialogResult.Yes == eDialogResult)
                            {
                                iReturnVal = inputFormSix.wizardReturnedValue;
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(ex.ToString());
            }

            // On Cancel, the partly created project directory is removed with all its contents
            // before WizardCancelledException stops the template run.
            if (DialogResult.Cancel == eDialogResult)
            {
                string sProjectDirectory = replacementsDictionary["$destinationdirectory$"];
                if (Directory.Exists(sProjectDirectory))
                {
                    Directory.Delete(sProjectDirectory, true);
                }

                inputFormOne.Dispose();
                inputFormTwo.Dispose();
                inputFormThree.Dispose();
                inputFormFour.Dispose();
                inputFormFive.Dispose();
                inputFormSix.Dispose();
                throw new WizardCancelledException();
            }

            // Custom dialog means we need 2 files: vsmDialog.cpp and vsmDialog.h
            isCustomDialog = replacementsDictionary.TryGetValue("$IDC_WANT_CUSTOM_DIALOG$", out var _);

            // Gather block outlines stuff into substitution strings
            if (replacementsDictionary.TryGetValue("$IDC_L1_MENU_NAME$", out var _))
            {
                replacementsDictionary["$IS_L1_MENU_NAME$"] = "1";
                if (replacementsDictionary.TryGetValue("$IDC_L2_MENU_NAME$", out var _))
                {
                    replacementsDictionary["$IS_L1L2_MENU_NAME$"] = "1";
                }
                else
                {
                    replacementsDictionary["$IS_L1ONLY_MENU_NAME$"] = "1";
                }
            }

            // Determine if we want custom data types
            if (!replacementsDictionary.TryGetValue("$IDC_ALLOW_CUSTOM_DATA_TYPES$", out var _))
            {
                replacementsDictionary["$IDC_NO_CUSTOM_DATA_TYPES$"] = "1";
            }

            // Determine if we want custom dialog
            if (!replacementsDictionary.TryGetValue("$IDC_WANT_CUSTOM_DIALOG$", out var _))
            {
                replacementsDictionary["$IDC_NO_CUSTOM_DIALOG$"] = "1";
            }

            // Format input and output label names
            PrepareLabelNames(ref replacementsDictionary, true);
            PrepareLabelNames(ref replacementsDictionary, false);

            // Format input and output argument descriptor
            if (replacementsDictionary.TryGetValue("$IDC_ALLOW_CUSTOM_DATA_TYPES$", out var _))
            {
                PrepareArgumentDescriptor(ref replacementsDictionary, true);
                PrepareArgumentDescriptor(ref replacementsDictionary, false);
            }
            else
            {
                replacementsDictionary["$IDC_NO_CUSTOM_DATA_TYPES$"] = "1";
            }

            // Name of the block in the diagram
            if ("" == replacementsDictionary["$IDC_BLOCK_NAME$"])
            {
                replacementsDictionary["$NO_BLOCK_NAME$"] = "1";
            }
            else
            {
                replacementsDictionary["$YES_BLOCK_NAME$"] = "1";
            }
        }

        /// <summary>
        /// Allow the custom dialog source and header files to be included only if custom
        /// dialog wanted. Otherwise, the solution has a compiling error
        /// </summary>
        public bool ShouldAddProjectItem(string filePath)
        {
            // Every other item is added; only these two exact names, compared case-sensitively,
            // depend on isCustomDialog.
            bool boolAddFile = true;
            if (filePath == "vsmDialog.h")
            {
                boolAddFile = isCustomDialog;
            }
            else if (filePath == "vsmDialog.cpp")
            {
                boolAddFile = isCustomDialog;
            }

            return boolAddFile;
        }

        /// <summary>
        /// Rebuilds a quoted label list as one label per line. Splitting on quotes and commas
        /// leaves empty pieces, which are skipped, so a label cannot itself contain a quote or
        /// comma. The token %~&amp; becomes an empty string and does not count as a label. The
        /// GENERATE key becomes "1" and the CCODE key is written only if at least one real label is
        /// found. Example: "In1","%~&amp;" gives a newline, four spaces and "In1", then a newline,
        /// four spaces, a comma and an empty pair of quotes.
        /// </summary>
        private void PrepareLabelNames(ref Dictionary<string, string> replacementsDictionary, bool isInput)
        {
            bool boolAtLeastOneExists = true;

            string sInputOutCapture = (isInput) ? "$INPUT_LABEL_NAMES$" : "$OUTPUT_LABEL_NAMES$";
            string sInputOutCaptureBool = (isInput) ? "$GENERATE_INPUT_LABEL_NAMES$" : "$GENERATE_OUTPUT_LABEL_NAMES$";
            string sInputOutCaptureCode = (isInput) ? "$CCODE_INPUT_LABEL_NAMES$" : "$CCODE_OUTPUT_LABEL_NAMES$";

            if (replacementsDictionary.TryGetValue(sInputOutCapture, out var str))
            {
                bool boolGenerateInputOutputLabels = false;
                string sLabelsCapture = "";

                // A space here means the first label gets no leading comma; after any non-empty
                // piece it becomes a comma.
                char separatorPrior = ' ';
                char[] charSeparators = "\",".ToCharArray();

                foreach (string s in str.Split(charSeparators))
                {
                    if (s != "")
                    {
                        sLabelsCapture += "\n    ";
                        if (',' == separatorPrior)
                        {
                            sLabelsCapture += separatorPrior.ToString();
                        }

                        if ("%~&" == s)
                        {
                            sLabelsCapture += "\"\"";
                        }
                        else
                        {
                            sLabelsCapture = sLabelsCapture + "\"" + s + "\"";
                            // boolAtLeastOneExists is never changed, so any real label sets the
                            // flag.
                            boolGenerateInputOutputLabels |= boolAtLeastOneExists;
                        }

                        separatorPrior = ',';
                    }
                }

                if (boolGenerateInputOutputLabels)
                {
                    replacementsDictionary[sInputOutCaptureBool] = "1";
                    replacementsDictionary[sInputOutCaptureCode] = sLabelsCapture;
                }
            }
        }

        /// <summary>
        /// Builds the C initialiser list from the per-port keys $IN_ARG_DESCR0$, $IN_ARG_DESCR1$
        /// and so on, or their OUT forms. A port without a key gets "{15,1,16}", 15 being
        /// T_SCALED_INT. Each "{type,a,b}" splits into "", type, a, b, "", and the numeric type is
        /// replaced by its enum name, so two default inputs give two lines "{ T_SCALED_INT, 1, 16
        /// }", the second prefixed by a comma. A count of zero stores "0".
        /// </summary>
        private void PrepareArgumentDescriptor(ref Dictionary<string, string> replacementsDictionary, bool isInput)
        {
            string sIOCount = (isInput) ? "$IDC_INPUT_COUNT$" : "$IDC_OUTPUT_COUNT$";
            string inOutCapture = (isInput) ? "$IN_ARG_DESCR" : "$OUT_ARG_DESCR";

            // The count must be a decimal integer string, since int.Parse throws otherwise, and
            // this call is not inside RunStarted's try.
            int iIOCount = int.Parse(replacementsDictionary[sIOCount]);
            char[] charSeparators = "{,}".ToCharArray();
            char separatorPrior = ' ';

            string sArgDescr = "";

            for (int i = 0; i < iIOCount; i++)
            {
                // Get argument descriptor string (($IN_ARG_DESCRn$)) is a formatted string created by the data types form (or a default)
                string sKey = inOutCapture + i.ToString() + "$";
                if (!replacementsDictionary.TryGetValue(sKey, out string sArgDescrStr))
                {
                    sArgDescrStr = "{" + (int)VisSimType.T_SCALED_INT + ",1,16}";
                }

                // Capture here
                string sArgCapture = "\n    ";
                if (',' == separatorPrior)
                {
                    sArgCapture += separatorPrior.ToString();
                }

                var strings = sArgDescrStr.Split(charSeparators);

                // An integer with no matching enum member still converts, and ToString then yields
                // its digits instead of a name.
                var eVisSimType = (VisSimType)int.Parse(strings[1]);

                sArgCapture += "{ " + eVisSimType.ToString() + ", " + strings[2] + ", " + strings[3] + " }";

                sArgDescr = sArgDescr + sArgCapture;
                separatorPrior = ',';
            }

            // The per-port keys carried an index before the closing $, so the combined key is
            // rebuilt here with the $ directly after the prefix.
            inOutCapture = (isInput) ? "$IN_ARG_DESCR$" : "$OUT_ARG_DESCR$";
            if ("" == sArgDescr)
            {
                sArgDescr = "0";
            }

            replacementsDictionary[inOutCapture] = sArgDescr;
        }
    }
}
