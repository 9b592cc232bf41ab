using System;

namespace CheckInClient.src.API.Models
{
    /// <summary>
    /// The member part of the check-in response; the names mirror the JSON fields.
    /// </summary>
    public class Member
    {
        public String name { get; set; }
        public String avatar { get; set; }
        public String member_url { get; set; }
    }
}
