/*
 * Keeps a lock-guarded list of alarms and runs a thread-pool timer that ticks every 1000 ms from
 * construction. Each tick does nothing while Enabled is false. Once running, a tick after the
 * reset moment raises MidnightEvent. The constructor takes that moment's time of day from the
 * settings node props/resettime.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;
using Galnelin.Interfaces.N200016;

namespace Galnelin.Executables.N100003a.Collections {
	internal class AlarmTimer : IDisposable {
		private Executables.N100003a.Delegates.AlarmEventHandler _AlarmEvent;
		internal event Executables.N100003a.Delegates.AlarmEventHandler AlarmEvent {
			[MethodImpl(MethodImplOptions.Synchronized)] add { _AlarmEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { _AlarmEvent -= value; }
		}
		private void OnAlarmEvent(Executables.N100003a.Delegates.AlarmEventArgs e) {
			if (this._AlarmEvent != null) _AlarmEvent(e);
		}
	

		private System.EventHandler _MidnightEvent;
		internal event System.EventHandler MidnightEvent {
			[MethodImpl(MethodImplOptions.Synchronized)] add { _MidnightEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { _MidnightEvent -= value; }
		}
		protected virtual void OnMidnightEvent(System.EventArgs e) {
			if (this._MidnightEvent != null) _MidnightEvent(this, e);
		}
	

		#region Fields
		System.Threading.Timer timer;
		System.Collections.ArrayList alarms;
		private long starttime;
		private bool running;
		object lockobject;
		private int delay=1000;
		private System.DateTime reset;
		#endregion
		
		#region Constructors
		internal AlarmTimer() {
			this.lockobject = new object();
			alarms = new System.Collections.ArrayList();
			Galnelin.XML.N470005.Node n = Galnelin.Executables.N100003a.Resources.Settings.FindNode("props","resettime",false);
			System.DateTime t = System.Convert.ToDateTime(n.Value);
			// Today's date plus the setting's hour, minute and second: a setting of 02:30:00 gives
			// today at 02:30:00. If the object is built after that, the first tick while running
			// raises MidnightEvent at once.
			this.reset = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, System.DateTime.Today.Day, t.Hour, t.Minute, t.Second);
			// A due time of 0 runs Tick right away, and then every delay milliseconds. The timer
			// keeps the period it was given here.
			this.timer = new System.Threading.Timer(new TimerCallback(this.Tick), null, 0, this.delay);
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Switching on records the start in ticks. Switching off zeroes the start and empties the
		/// alarm list through Clear.
		/// </summary>
		internal bool Enabled {
			get { return this.running; }
			set { 
				this.running = value;
				if (this.running) {
					this.starttime = DateTime.Now.Ticks;
				} else {
					this.starttime = 0;
					this.Clear();
				}
			}
		}
		internal int Delay {
			get { return this.delay; }
			set { this.delay = value; }
		}
		/// <summary>
		/// The stored ticks are added to DateTime's default of year 1, giving the start moment.
		/// While stopped, the ticks are 0, so this returns DateTime.MinValue.
		/// </summary>
		internal DateTime StartTime {
			get {
				DateTime tmp = new DateTime();
				return tmp.AddTicks(this.starttime);
			}
		}
		#endregion
		
		#region Methods
		private void Tick(System.Object state) {
			if (!this.running) return;
			// The reset check is skipped while stopped, so a passed reset time is raised on the
			// first tick after a start.
			if(DateTime.Now>reset) {
				// Set before the handler runs, so a tick while it runs does not raise it again.
				reset = System.DateTime.Today.AddDays(1);
				OnMidnightEvent(System.EventArgs.Empty);
			}
			
		}
		internal void Add(Galnelin.Interfaces.N200016.IAlarm alarm) {
			lock(this.lockobject) {
				this.alarms.Add(alarm);
			}
		}
		internal void Clear() {
			lock(lockobject){
				this.alarms.Clear();
			}
		}
		/// <summary>
		/// Disabled alarms are gathered first and removed afterwards, because removing from an
		/// ArrayList during its foreach throws InvalidOperationException.
		/// </summary>
		internal void Clean() {
			System.Collections.ArrayList t;
			lock(lockobject) {
				t = new System.Collections.ArrayList();
				foreach (Galnelin.Interfaces.N200016.IAlarm ia in this.alarms) {
					if (!ia.Enabled)
						t.Add(ia);
				}
				foreach (Galnelin.Interfaces.N200016.IAlarm ia in t)
					this.alarms.Remove(ia);
			}
		}
		internal void Remove(Galnelin.Interfaces.N200016.IAlarm ia) {
			lock(lockobject) {
				this.alarms.Remove(ia);
			}
		}
		/// <summary>
		/// Returns a copy, so callers can iterate without holding the lock while Add or Remove run.
		/// </summary>
		internal Galnelin.Interfaces.N200016.IAlarm[] GetAlarms( ) {
			Galnelin.Interfaces.N200016.IAlarm[] ret;
			lock(this.lockobject) {
				ret = (Galnelin.Interfaces.N200016.IAlarm[])this.alarms.ToArray(typeof(Galnelin.Interfaces.N200016.IAlarm));
			}			
			return ret;
		}
		#endregion
		#region Destructors
		~AlarmTimer() {
			// Finalizer calls Dispose(false)
			Dispose(false);
		}
		#endregion

		#region Implementation of IDisposable
		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The timer is disposed only on the Dispose() path. A finalizer call does nothing here.
		/// </summary>
		protected void Dispose(bool disposing) {
			if (disposing ) {
				try {
					this.timer.Dispose();
				} catch {}
			}
		}
		#endregion
	}
}
