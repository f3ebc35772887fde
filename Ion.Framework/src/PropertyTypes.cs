/*
 * Lists type-name strings for properties and the assembly-qualified names of action classes.
 */
using System;

namespace Ion.Framework
{
    public class PropertyTypes
    {
        /// <summary>
        /// These six values equal the Type.FullName of the matching System types, e.g.
        /// typeof(int).FullName is "System.Int32".
        /// </summary>
        public static readonly string String = "System.String";
        public static readonly string Int32 = "System.Int32";
        public static readonly string UInt32 = "System.UInt32";
        public static readonly string Int64 = "System.Int64";
        public static readonly string UInt64 = "System.UInt64";
        public static readonly string Boolean = "System.Boolean";
        /// <summary>
        /// From here the values are not System type names; TypedCondition matches
        /// ConditionTypes.TypedCondition.
        /// </summary>
        public static readonly string TypedCondition = "Typed.Condition";
        public static readonly string GroupAction = "Altetix.GroupAction";
        public static readonly string PropertyDescriptionList = "Altetix.PropertyDescriptionList";
        public static readonly string Condition = "Altetix.Condition";
    }

    public class ActionTypes
    {
        /// <summary>
        /// These are written as "Namespace.Type, Assembly", the same shape as the values in
        /// TypedConditions.
        /// </summary>
        public static readonly string SetState = "Ion.Framework.SetStateAction, Ion.Framework";
        public static readonly string IfElse = "Ion.Framework.IfElseAction, Ion.Framework";
        public static readonly string Group = "Ion.Framework.GroupAction, Ion.Framework";
        public static readonly string ServiceSetProperties = "Ion.Framework.ServicePropertiesAction, Ion.Framework";
        public static readonly string ServiceInvoke = "Ion.Framework.ServiceAction, Ion.Framework";
    }
}
