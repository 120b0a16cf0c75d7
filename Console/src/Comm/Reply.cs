/*
 * Represents a reply with an id, a status, start and elapsed times, a Data payload and a list of
 * messages. The start time is stored as text and turned into a DateTime on demand. The elapsed
 * time is a TimeSpan that XML carries through ElapsedTimeXml and JSON carries directly.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    [XmlType("reply")]
    [JsonObject(IsReference = false)]
    public class Reply
    {
        
        public Reply ()
        {
            Data = new Data();
            Messages = new List<Comm.MessageXml>();
        }

        [JsonProperty]
        [XmlAttribute("id")]
        public string Id { get; set; }

        [JsonProperty]
        [XmlElement("data")]
        public Data Data { get; set; }

        [JsonProperty]
        [XmlElement("status")]
        public string Status { get; set; }

        [JsonProperty]
        [XmlElement("starttime")]
        public string StartTime { get; set;}

        /// <summary>
        /// Parses StartTime with the current culture. A null or unreadable value gives the current
        /// local time instead of failing.
        /// </summary>
        public DateTime GetStartDateTime()
        {
            DateTime parsedDate;
            if (DateTime.TryParse(StartTime, out parsedDate))
            {
                return parsedDate;
            }
            return DateTime.Now;
        }
        public void SetStartDateTime(DateTime datetime)
        {
            // Formats with the current culture, to the second only. A value written and read under
            // the same culture round-trips, without fractions of a second.
            StartTime = datetime.ToString();
        }
        [JsonProperty]
        [XmlIgnore]
        public TimeSpan ElapsedTime { get; set;  }

        /// <summary>
        /// XML form of ElapsedTime as a duration string; an empty or unreadable element reads as
        /// zero, as before, so a reply is never refused for it.
        /// </summary>
        [JsonIgnore]
        [XmlElement("elapsedtime")]
        public string ElapsedTimeXml
        {
            // Writes an ISO 8601 duration; for example, 90 seconds becomes PT1M30S.
            get { return XmlConvert.ToString(ElapsedTime); }
            set
            {
                try { ElapsedTime = string.IsNullOrEmpty(value) ? TimeSpan.Zero : XmlConvert.ToTimeSpan(value); }
                catch (FormatException) { ElapsedTime = TimeSpan.Zero; }
            }
        }

        [JsonProperty]
        [XmlArray("messages")]
        public List<Comm.MessageXml> Messages { get; set;}

    }
}
