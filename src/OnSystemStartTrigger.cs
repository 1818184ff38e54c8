/*
 * Trigger whose public constructor sets the at-system-start event type; the internal constructor
 * instead wraps an existing ITaskTrigger.
 */
using System;
using MTaskScheduler;

namespace ValvoRa
{
    public class OnSystemStartTrigger : Trigger
    {
        public OnSystemStartTrigger()
        {
            taskTrigger.Type = TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART;
        }
        internal OnSystemStartTrigger(ITaskTrigger iTrigger)
            : base(iTrigger)
        {
        }
    }
}
