// Plays Visual Studio's part: creates the project's folder in the solution folder, runs the wizard,
// prints what it filled and which template files it adds.
using Microsoft.VisualStudio.TemplateWizard;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RunWizard
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The wizard deletes $destinationdirectory$ on cancel only if it exists, so the folder
            // is created first, as the host would. Expects args[0] as the project name and args[1]
            // as the solution folder.
            Directory.CreateDirectory(Path.Combine(args[1], args[0]));
            var replacementsDictionary = new Dictionary<string, string>
            {
                ["$projectname$"] = args[0],
                ["$solutiondirectory$"] = args[1],
                ["$destinationdirectory$"] = Path.Combine(args[1], args[0]),
            };
            var wizard = new dllWiz20.DllWiz20Implementation();
            try
            {
                wizard.RunStarted(null, replacementsDictionary, WizardRunKind.AsNewProject, new object[0]);
            }
            catch (WizardCancelledException)
            {
                Console.WriteLine("cancelled");
                return 1;
            }

            // Ordinal key order keeps the printed list the same whatever order the wizard added
            // keys in.
            foreach (var entry in replacementsDictionary.OrderBy(e => e.Key, StringComparer.Ordinal))
            {
                Console.WriteLine(entry.Key + " = " + entry.Value);
            }

            foreach (var file in new[] { "vsi.cpp", "vsmDialog.h", "vsmDialog.cpp" })
            {
                Console.WriteLine("add " + file + ": " + wizard.ShouldAddProjectItem(file));
            }

            return 0;
        }
    }
}
