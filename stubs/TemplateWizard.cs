// Stand-in for Visual Studio's template wizard interface (Microsoft.VisualStudio.TemplateWizardInterface),
// which ships only with Visual Studio: only the members that dllWiz20 and its example use.
using EnvDTE;
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.TemplateWizard
{
    public interface IWizard
    {
        void BeforeOpeningFile(ProjectItem projectItem);

        void ProjectFinishedGenerating(Project project);

        void ProjectItemFinishedGenerating(ProjectItem projectItem);

        void RunFinished();

        void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);

        bool ShouldAddProjectItem(string filePath);
    }

    public enum WizardRunKind
    {
        AsNewProject
    }

    public class WizardCancelledException : Exception
    {
    }
}
