/*
 * Declares an internal marker attribute, excluded from code coverage, that can be placed on most
 * kinds of declaration and carries two boolean flags.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Forking.Helpers.RefitInternalGenerated
{
    [ExcludeFromCodeCoverage]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum |
                    AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property |
                    AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface |
                    AttributeTargets.Delegate)]
    internal sealed class PreserveAttribute : Attribute
    {
        /// <summary>
        /// These are plain fields, so a usage sets them by name, and both default to false.
        /// </summary>
        public bool AllMembers;
        public bool Conditional;
    }
}
