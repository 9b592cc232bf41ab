/*
 * Event record from the v1 events endpoint. event_id is a string, matching the string that
 * GetEvent puts in its path. The receipt handler reads instructor_id, and when it is 0 it skips
 * the instructor lookup and passes no instructor.
 */
using System;

namespace CheckInClient.src.API.Models
{
    public class Event
    {
        public String event_id { get; set; }
        public int schedule_id { get; set; }
        public String start { get; set; }
        public String end { get; set; }
        public String title { get; set; }
        public String employee_note { get; set; }
        public int club_id { get; set; }
        public int activity_id { get; set; }
        public int instructor_id { get; set; }
        public int attendees { get; set; }
        public int max_places { get; set; }
        public int bookable { get; set; }
        public int cancel_before_duration { get; set; }
        public String booking_in_advance_duration { get; set; }
        public bool canceled { get; set; }
        public bool presence_saved { get; set; }
        public String language { get; set; }
    }
}
