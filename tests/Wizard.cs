/*
 * Drives the wizard the way a user would, from a Windows Forms timer that works its open pages
 * while RunStarted is still running. Run creates the project folder, seeds the three replacement
 * keys and starts the timer. Each tick applies the next step to the newest visible form. The first
 * step error is kept and reported after RunStarted returns, together with the number of the step
 * that failed. Field, Click and Type reach a page's non-public control fields through reflection.
 * Test parallelization is off because every run searches the process-wide Application.OpenForms.
 */
using dllWiz20;
using Microsoft.VisualStudio.TemplateWizard;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dllWiz20.Tests
{
    // Plays Visual Studio's and the user's parts: runs the wizard and works its open page from a timer, one step a page
    public static class Wizard
    {
        public static string NewFolder()
        {
            // Only names a random folder under the temp path and does not create it; Run's
            // Directory.CreateDirectory calls make both levels.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        public static Dictionary<string, string> Run(params Action<Form>[] steps)
        {
            return Run(new DllWiz20Implementation(), NewFolder(), steps);
        }

        /// <summary>
        /// Every visible page the wizard shows needs exactly one step, in order. Finish or Cancel
        /// on the last page must be part of the last step, or the next visible form fails with "no
        /// step left".
        /// </summary>
        public static Dictionary<string, string> Run(DllWiz20Implementation wizard, string folder, params Action<Form>[] steps)
        {
            Directory.CreateDirectory(Path.Combine(folder, "MyBlock"));
            var replacementsDictionary = new Dictionary<string, string>
            {
                ["$projectname$"] = "MyBlock",
                ["$solutiondirectory$"] = folder,
                ["$destinationdirectory$"] = Path.Combine(folder, "MyBlock"),
            };
            // Counts the steps already started; the failing step has incremented it, so it is the
            // 1-based number of that step in the message below.
            int next = 0;
            Exception failure = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The last visible entry is taken as the page in front. While no form is up yet, a
                // tick does nothing and waits for the next 100 ms.
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (form == null)
                {
                    return;
                }

                try
                {
                    // Once a failure is recorded, every form that shows afterwards is closed again
                    // by rethrowing that failure into the catch below.
                    if (failure != null || next == steps.Length)
                    {
                        throw failure ?? new InvalidOperationException("no step left for " + form.GetType().Name);
                    }

                    steps[next++](form);
                }
                catch (Exception ex)
                {
                    // Keeps the first error only. For example, if step 2 throws and a later page
                    // then appears, the message still carries step 2's exception.
                    failure = failure ?? ex;
                    // Closing the page ends it, so RunStarted can return instead of waiting
                    // forever on a page no step will finish.
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                wizard.RunStarted(null, replacementsDictionary, WizardRunKind.AsNewProject, new object[0]);
            }
            catch (WizardCancelledException) when (failure != null)
            {
            }
            finally
            {
                timer.Dispose();
            }

            if (failure != null)
            {
                throw new Exception("step " + next + " failed", failure);
            }

            return replacementsDictionary;
        }

        public static T Field<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // A click as the user's mouse gives it, on the control of that text or field name
        public static void Click(Form form, string textOrName)
        {
            // Looks first for a direct child of the form with that exact text, such as "Finish",
            // and only then for a field of that name, so a field name that matches no text still
            // works.
            var control = form.Controls.Cast<Control>().FirstOrDefault(c => c.Text == textOrName) ?? Field<Control>(form, textOrName);
            Assert.True(control.Enabled, textOrName + " is disabled");
            // Calls the protected OnClick, which raises Click for any control type, so check boxes
            // and buttons are handled alike.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        // Types into a box, then leaves it for another control
        public static void Type(Form form, string name, string text, string next)
        {
            var box = Field<Control>(form, name);
            // Focusing the box first and moving focus away afterwards makes focus events on the
            // box fire around the text change.
            box.Focus();
            box.Text = text;
            Field<Control>(form, next).Focus();
        }
    }
}
