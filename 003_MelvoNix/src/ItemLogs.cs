/*
 * Holds one log entry with a message, a timestamp taken when the entry is created and an index
 * that starts at -1. It can test the message for text, match the calendar day and format the
 * timestamp.
 */
using System;

namespace MelvoNix
{
    public class ItemLogs
    {
        public int Index;

        public DateTime Date;

        public string Message;

        public ItemLogs()
        {
            Index = -1;
            Date = DateTime.Now;
            Message = "";
        }

        public ItemLogs(string msg)
        {
            Index = -1;
            Date = DateTime.Now;
            Message = msg;
        }

        public bool ContentContains(string value)
        {
            // Both sides are lowercased, so the match ignores case. A "Warn" entry matches "warn".
            return Message.ToLower().Contains(value.ToLower());
        }

        public bool DateDayContains(DateTime value)
        {
            // Only the day parts are compared, so 10:00 and 23:59 on the same day match.
            return Date.Date.Equals(value.Date);
        }

        public string GetDate()
        {
            return Date.ToString("dd.MM.yyyy");
        }

        public string GetTime()
        {
            return Date.ToString("HH:mm:ss");
        }
    }
}
