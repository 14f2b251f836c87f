/*
 * Carries a clicked item's details to event handlers: the object, its position, an event type
 * label, the view, and two flags. The constructor derives IsLongClick from the duration;
 * IsDoubleClick starts false and handlers may set it.
 */
using System;

namespace SolmeVik.FENVOTRO.Common
{
   public class ItemClickEventArgs: EventArgs
   {
        public object SelectedObject { get; private set; }
        public int Position { get; private set; }
        public string EventType { get; private set; }
        public object View { get; private set; }
        public bool IsLongClick { get; private set; }
        public bool IsDoubleClick { get; set; }

        public ItemClickEventArgs(object obj, string eventType, int position = 0, object view = null, long eventDurationTime = 0)
        {
            IsLongClick = false;
            IsDoubleClick = false;
            SelectedObject = obj;
            Position = position;
            EventType = eventType;
            View = view;
            // The test is strictly greater, so 901 gives a long click and 900 does not.
            IsLongClick = eventDurationTime > 900;
        }
    }
}
