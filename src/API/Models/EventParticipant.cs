/*
 * Participant record from the v1 eventparticipants endpoint. The receipt handler treats member_id
 * 0 as a guest and prints user_name; otherwise it looks up the member by member_id.
 */
using System;

namespace CheckInClient.src.API.Models
{
    public class EventParticipant
    {
        public long event_participant_id { get; set; }
        public String event_id { get; set; }
        public long member_id { get; set; }
        public String email_address { get; set; }
        public String notes { get; set; }
        public bool present { get; set; }
        public String absence_reason { get; set; }
        public bool has_paid { get; set; }
        public bool ticket_printed { get; set; }
        public long timestamp_edit { get; set; }
        public String user_name { get; set; }
    }
}
