using System;

namespace Ion.Lantedor.Client
{
    /// <summary>
    /// Text label of an enum member as the service shows it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumMemberDisplayNameAttribute : Attribute
    {
        public EnumMemberDisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; }
    }
}
