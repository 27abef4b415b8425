/*
 * Describes a day event through overridable members: description, name, option list, Init, and
 * EventResult, which receives the selected index. In this base class the strings and the list
 * start empty and both methods do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DayEvent
{
    public virtual string DayEventDescription { get; } = "";
    public bool HasBeenUsed;
    public virtual string EventName { get; } = "";
    public virtual List<EventOption> DayEventsOptions { get; protected set; } = new List<EventOption>();
    
    public bool RepeatThisEvent;

    public virtual void Init()
    {
        
    }

    public struct EventOption
    {
        public string Description;
        public bool IsDisabled;

        public EventOption(string _Description, bool _IsDisabled)
        {
            Description = _Description;
            IsDisabled = _IsDisabled;
        }
    }

    public virtual void EventResult(int IndexSelected)
    {
        
    }
}
