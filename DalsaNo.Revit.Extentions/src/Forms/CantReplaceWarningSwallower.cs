using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;

namespace DalsaNo.Revit.Extentions.Forms
{
    /// <summary>
    /// Failure processor that rolls back the transaction when a type cannot be made
    /// or when failures could not be resolved after repeated attempts.
    /// </summary>
    public class CantReplaceWarningSwallower : IFailuresPreprocessor
    {
        public FailureProcessingResult PreprocessFailures(
          FailuresAccessor failuresAccessor)
        {
            IList<FailureMessageAccessor> failureMessages = failuresAccessor.GetFailureMessages();
            foreach (FailureMessageAccessor accessor in failureMessages)
            {
                // A failure that has already had three or more resolution types attempted is
                // treated as unresolvable; without this cutoff the same failure could be retried
                // repeatedly.
                if (failuresAccessor.GetAttemptedResolutionTypes(
                  accessor).Count >= 3)
                {
                    TaskDialog.Show("Error", "Cannot resolve failures - transaction will be rolled back.");
                    return FailureProcessingResult.ProceedWithRollBack;
                }
                // A type that cannot be made rolls back silently, with no dialog, unlike the retry
                // cutoff above.
                if (accessor.GetFailureDefinitionId() ==
                  BuiltInFailures.FamilyFailures.CannotMakeTypeCB)
                {
                    return FailureProcessingResult.ProceedWithRollBack;
                }
            }
            // Reached only when no message triggered a rollback, including when there are no
            // messages.
            return FailureProcessingResult.Continue;
        }
    }
}
