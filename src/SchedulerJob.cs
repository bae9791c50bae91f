/*
 * Holds one scheduled job's settings and run state as settable properties, each with a default, so
 * a new instance starts as a disabled draft timed for its own creation moment.
 */
using System;
using System.Collections.Generic; 
using System.Windows.Forms;

namespace UnshackleGUI
{
    public class SchedulerJob
    {
        /// <summary>
        /// Each instance gets a fresh GUID string unless a caller overwrites it.
        /// </summary>
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string Name { get; set; } = "New Task";
        public string Url { get; set; } = "";
        public string ProfileName { get; set; } = "Default";
        public DateTime ScheduledTime { get; set; } = DateTime.Now;
        public string Status { get; set; } = "Draft";
        public bool Enabled { get; set; } = false;
        
        // Recurrence & Retry Properties
        public string Recurrence { get; set; } = "OneTime";
        public int RepeatInterval { get; set; } = 1;
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<string> WeeklyDays { get; set; } = new List<string>();
        public int MaxRetries { get; set; } = 3;
        public int RetryDelayInMinutes { get; set; } = 15;
        public int CurrentRetries { get; set; } = 0;

        public string PostRunCommand { get; set; } = ""; 
    }
}
