using System.Collections.Generic;

namespace CheckInClient.src.API.Models
{
    /// <summary>
    /// The v0 calls answer with one object under "result".
    /// </summary>
    public class APIresult<T>
    {
        public T result { get; set; }
    }

    /// <summary>
    /// The v1 calls answer with a list under "result".
    /// </summary>
    public class APIresultV1<T>
    {
        public List<T> result { get; set; }
    }
}
