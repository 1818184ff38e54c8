/*
 * Trigger whose public constructor sets the on-idle event type; the internal constructor wraps an
 * existing ITaskTrigger.
 */
using System;
using MTaskScheduler;


namespace ValvoRa
{
    public class OnIdleTrigger : Trigger
    {
        public OnIdleTrigger()
        {
            taskTrigger.Type = TaskTriggerType.EVENT_TRIGGER_ON_IDLE;
        }
        internal OnIdleTrigger(ITaskTrigger iTrigger)
            : base(iTrigger)
        {
        }
    }
}
