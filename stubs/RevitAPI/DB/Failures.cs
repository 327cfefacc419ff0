// Stand-in for the host's API (Autodesk.Revit.DB): failure handling of a transaction.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum FailureProcessingResult { Continue, ProceedWithCommit, ProceedWithRollBack, WaitForUserInput }

    public enum FailureResolutionType { Default, DeleteElements, UnlockConstraints, SkipElements, DetachElements }

    public class FailureDefinitionId : IEquatable<FailureDefinitionId>
    {
        public FailureDefinitionId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
        public bool Equals(FailureDefinitionId other) => other is not null && other.Guid == Guid;
        public override bool Equals(object obj) => Equals(obj as FailureDefinitionId);
        public override int GetHashCode() => Guid.GetHashCode();
        public static bool operator ==(FailureDefinitionId a, FailureDefinitionId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(FailureDefinitionId a, FailureDefinitionId b) => !(a == b);
    }

    public static class BuiltInFailures
    {
        public static class FamilyFailures
        {
            public static readonly FailureDefinitionId CannotMakeTypeCB = new FailureDefinitionId(new Guid("2f4d7a63-1b6c-4f53-9a5e-000000000001"));
        }
    }

    public class FailureMessageAccessor
    {
        private readonly FailureDefinitionId _id;

        public FailureMessageAccessor(FailureDefinitionId id)
        {
            _id = id;
        }

        public List<FailureResolutionType> AttemptedResolutions { get; } = new List<FailureResolutionType>();
        public FailureDefinitionId GetFailureDefinitionId() => _id;
    }

    /// <summary>The failures a transaction met; the stand-in's transaction hands them to its preprocessor.</summary>
    public class FailuresAccessor
    {
        private readonly List<FailureMessageAccessor> _messages;

        public FailuresAccessor(IEnumerable<FailureMessageAccessor> messages) { _messages = new List<FailureMessageAccessor>(messages); }

        public IList<FailureMessageAccessor> GetFailureMessages() => _messages;

        public ICollection<FailureResolutionType> GetAttemptedResolutionTypes(FailureMessageAccessor message) => message.AttemptedResolutions;
    }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }
}
