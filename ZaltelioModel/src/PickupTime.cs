/*
 * Keeps the chosen pickup time, with null meaning ASAP; Value, DisplayText and ToProtocolBuffers
 * all read this one field.
 */
using Google.ProtocolBuffers;
using System;
using PB;

namespace Zaltelio.Model
{
    public class PickupTime
    {
        DateTime? iPickupTime;

        public DateTime Value
        {
            get
            {
                // For ASAP each read returns the current clock, so ToProtocolBuffers sends the
                // time at which it is called.
                return iPickupTime ?? DateTime.Now;
            }
        }

        public void ChangeToASAP()
        {
            this.iPickupTime = null;
        }

        public void ChangeTo(DateTime aPickupTime)
        {
            var aTimeNow = DateTime.Now;

			//If less than 5 minutes from now, use the current time
			if (aPickupTime < aTimeNow.AddMinutes (5)) {
				// At 10:00 a request for 10:03 becomes 10:00, while 10:05 is kept; either way a
				// fixed time is stored, so DisplayText shows a time, not ASAP.
				aPickupTime = aTimeNow;
			}
            
            this.iPickupTime = aPickupTime;
        }

        public string DisplayText
        {
            get
            {
                if (iPickupTime.HasValue == false)
                {
                    return "ASAP";
                }

                return this.iPickupTime.Value.ToString("HH:mm  ddd d MMM yyyy");
            }
        }

		public DateAndTime ToProtocolBuffers()
        {
			DateTime aPickupTime = Value;
				
			// Seconds are dropped; only year through minute go into the message.
			return DateAndTime.CreateBuilder()
				.SetYear(aPickupTime.Year)
                .SetMonth(aPickupTime.Month)
                .SetDay(aPickupTime.Day)
                .SetHour(aPickupTime.Hour)
                .SetMinute(aPickupTime.Minute).Build();
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
