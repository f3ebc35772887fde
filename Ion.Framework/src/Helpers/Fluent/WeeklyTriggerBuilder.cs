/*
 * Adds a weekly trigger to the task being built and lets the caller pick which days it fires on.
 */
namespace Ion.Framework.Helpers.Fluent
{
    public class WeeklyTriggerBuilder : TriggerBuilder
    {
        internal WeeklyTriggerBuilder(BuilderInfo taskBuilder, short interval) : base(taskBuilder)
        {
            TaskDef.Triggers.Add(trigger = new WeeklyTrigger(DaysOfTheWeek.Sunday, 1) { WeeksInterval = interval });
        }

        /// <summary>
        /// Overwrites the Sunday default set in the constructor.
        /// </summary>
        public TriggerBuilder On(DaysOfTheWeek dow)
        {
            ((WeeklyTrigger)trigger).DaysOfWeek = dow;
            return this;
        }
    }
}
