namespace AndroidBookingApp.Controls
{
    // Describes the delegate responsible for handling CalendarChanged events
    internal delegate void CalendarChanged(CalendarEntity value);
}
