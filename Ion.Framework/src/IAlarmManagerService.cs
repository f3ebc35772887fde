/*
 * Looks up alarms one at a time by id, or returns the whole list.
 */
using System.Collections.Generic;

namespace Ion.Framework;

public interface IAlarmManagerService
{
    IAlarm GetAlarm(int id);
    IList<IAlarm> GetAlarms();
}
