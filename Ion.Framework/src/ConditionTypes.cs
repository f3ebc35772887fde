/*
 * Defines the two condition type strings that ConditionData compares against, and the names of
 * condition classes written as "Namespace.Type, Assembly" strings.
 */
namespace Ion.Framework
{
    public class ConditionTypes
    {
        /// <summary>
        /// ConditionData matches these without regard to case; TypedCondition has the same value as
        /// PropertyTypes.TypedCondition.
        /// </summary>
        public static readonly string ScriptedCondition = "Scripted.Condition";
        public static readonly string TypedCondition = "Typed.Condition";
    }

    public class TypedConditions
    {
        /// <summary>
        /// Each value has the assembly-qualified shape that ConditionData passes to
        /// Helpers.Reflection.CreateInstance when a condition's type is TypedCondition.
        /// </summary>
        public static readonly string InputPinOnDetectionCondition = "Ion.Services.Core.InputPinOnDetectionCondition, Ion.Services.Core";
        public static readonly string MotionOnDetectionCondition = "Ion.Services.Core.MotionOnDetectionCondition, Ion.Services.Core";
        public static readonly string VideoSignalLossDetectionCondition = "Ion.Services.Core.VideoSignalLossDetectionCondition, Ion.Services.Core";
        public static readonly string DriveRemovedDetectionCondition = "Ion.Services.Core.DriveRemovedDetectionCondition, Ion.Services.Core";
        public static readonly string CameraSignalLossDetectionCondition = "Ion.Services.Core.CameraSignalLossDetectionCondition, Ion.Services.Core";
        public static readonly string DriveFaultDetectionCondition = "Ion.Services.Core.DriveFaultDetectionCondition, Ion.Services.Core";
        public static readonly string RecorderDisabledDetectionCondition = "Ion.Services.Core.RecorderDisabledDetectionCondition, Ion.Services.Core";
    }
}
