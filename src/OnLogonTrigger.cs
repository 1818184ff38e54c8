/*
 * Trigger whose public constructor sets the at-logon event type; the internal constructor wraps an
 * existing ITaskTrigger.
 */
using System;
using MTaskScheduler;

namespace ValvoRa
{
    public class OnLogonTrigger : Trigger
    {
        public OnLogonTrigger()
        {
            taskTrigger.Type = TaskTriggerType.EVENT_TRIGGER_AT_LOGON;
        }
        internal OnLogonTrigger(ITaskTrigger iTrigger)
            : base(iTrigger)
        {
        }
    }
}
