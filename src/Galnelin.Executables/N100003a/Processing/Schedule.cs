/*
 * Holds one trigger id, one due time and an enabled flag that starts false. Through ISchedule, the
 * single due time is exposed as a one-element array.
 */
using System;

using Galnelin.Miscellaneous.N490003;
using Galnelin.Miscellaneous.N490007;
namespace Galnelin.Executables.N100003a.Processing 
{
    internal class Schedule : ISchedule 
    {
        private int scheduleid;
        private bool enabled;
        private DateTime due;

        internal Schedule(int triggerid, DateTime due) 
        {
            this.scheduleid = triggerid;
            this.due = due;
        }
        internal int TriggerID 
        {
            get 
            {
                return this.scheduleid;
            }
        }
        internal bool Enabled 
        {
            get 
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }
        internal DateTime DueTime 
        {
            get 
            {
                return this.due;
            }
        }

        #region ISchedule Members

        /// <summary>
        /// An explicit interface member, reachable only through an ISchedule reference. It builds a
        /// new one-element array on every read.
        /// </summary>
        DateTime[] ISchedule.DueTime
        {
            get { return new DateTime[] {this.due}; }
        }
        #endregion
    }
}
