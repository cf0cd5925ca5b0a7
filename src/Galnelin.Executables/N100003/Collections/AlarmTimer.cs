/*
 * Keeps a lock-guarded list of alarms and polls it on a thread-pool timer. Each tick raises
 * AlarmEvent for every enabled alarm whose due time has passed, and raises MidnightEvent once the
 * configured reset time is crossed. Callers add alarms with Add, start polling by setting Enabled,
 * and prune fired alarms with Clean. A fired alarm is disabled, so later ticks skip it unless
 * something re-enables it.
 */
using System;

namespace Galnelin.Executables.N100003a.Collections
{
	internal class AlarmTimer : IDisposable
	{
		#region Events and Delegates

		internal event Delegates.AlarmEventHandler AlarmEvent;
		private void OnAlarmEvent(Delegates.AlarmEventArgs e)
		{
			if(AlarmEvent != null)
				this.AlarmEvent(e);
		}

		internal event EventHandler MidnightEvent;
		virtual protected void OnMidnightEvent(EventArgs e)
		{
			if(MidnightEvent != null)
				this.MidnightEvent(this, e);
		}

		#endregion

		#region Constructors

		internal AlarmTimer()
		{
			this.lockobject = new object();
			this.alarms = new System.Collections.ArrayList();

			Galnelin.XML.N470005.Node node = Resources.Settings.FindNode("props","resettime",false);
			// Only the hour, minute and second of the settings value are used; the date part is
			// replaced by today.
			DateTime at = Convert.ToDateTime(node.Value);

			this.reset = new DateTime(DateTime.Today.Year,DateTime.Today.Month,DateTime.Today.Day,at.Hour,at.Minute,at.Second);
			// The timer starts at once and repeats every delay milliseconds, 1000 unless changed
			// beforehand; setting Delay later is not passed to this timer. Ticks do nothing until
			// Enabled is set true.
			this.timer = new System.Threading.Timer(new System.Threading.TimerCallback(this.Tick),null,0,delay);
		}

		#endregion

		#region Properties

		internal bool Enabled
		{
			get{ return(this.running);}
			set
			{
				this.running = value;
				// Turning off also empties the alarm list, so enabling again starts with no
				// alarms.
				if(this.running)
					this.starttime = DateTime.Now.Ticks;
				else
				{
					this.starttime = 0;
					this.Clear();
				}
			}
		}
		
		internal int Delay
		{
			get{ return(this.delay);}
			set{ this.delay = value;}
		}
		
		internal DateTime StartTime
		{
			get
			{
				// A starttime of 0 gives DateTime.MinValue, which is what this reads while
				// disabled.
				DateTime t = new DateTime();
				return(t.AddTicks(this.starttime));
			}
		}
		#endregion

		#region Re-Usables

		private void Tick(object state)
		{
			// A tick that finds the previous one still running (firing blocks while the queue
			// processes) returns, so the reset below follows every alarm that fell due before it.
			if(!this.running || System.Threading.Interlocked.Exchange(ref this.ticking, 1) == 1)
				return;

			Interfaces.N200016.IAlarm[] due = this.GetAlarms();
			int size = due.Length;

			int comparer = 0;
			lock(this.lockobject)
			{
				comparer++;
			}

			if(size > 0)
			{
				Interfaces.N200016.IAlarm process = null;
				for(int i=0;i < size;i++)
				{
					// A copy of the list, so alarms that Clean removes while the loop runs shift none.
					process = due[i];
					if(process.Enabled)
					{
						DateTime duetime = process.DueTime;
						// Only a due time strictly earlier than now fires; one due at this exact
						// instant waits for the next tick.
						if(duetime.CompareTo(DateTime.Now) == -1)
						{
							Console.WriteLine("Triggering alarm {0}",process.ObjectID);
							// Disabled before the event is raised, so a later tick skips it even
							// though it stays in the list until Clean runs.
							process.Enabled = false;
							this.OnAlarmEvent(new Delegates.AlarmEventArgs(process));
						}
					}
				}
			}
	
			// This is checked only when the timer is running, because of the early return above.
			if(DateTime.Now > this.reset)
			{
				this.OnMidnightEvent(EventArgs.Empty);
				// After the first reset the next one falls at midnight, not at the configured
				// time. For example, with resettime 03:00 and a start at 10:00, the first tick
				// fires the event, and the next fires at 00:00 tomorrow.
				this.reset = DateTime.Today.AddDays(1);
			}
			this.ticking = 0;
		}

		internal void Add(Interfaces.N200016.IAlarm alarm)
		{
			lock(this.lockobject)
			{
				this.alarms.Add(alarm);
			}
		}

		internal void Clear()
		{
			lock(this.lockobject)
			{
				this.alarms.Clear();
			}
		}

		internal void Clean()
		{
			lock(this.lockobject)
			{
				// Removals are collected first because removing from the ArrayList inside its own
				// foreach would throw.
				System.Collections.ArrayList process = new System.Collections.ArrayList();
	
				foreach(Interfaces.N200016.IAlarm ix in this.alarms)
				{
					if(ix.Enabled == false)
						process.Add(ix);
				}

				foreach(Interfaces.N200016.IAlarm ix in process)
				{
					this.alarms.Remove(ix);
				}
			}			
		}

		internal void Remove(Interfaces.N200016.IAlarm ia)
		{
			lock(this.lockobject)
			{
				this.alarms.Remove(ia);
			}
		}

		/// <summary>
		/// Returns an array filled under the lock, so Tick can loop over it while other threads
		/// call Add or Remove.
		/// </summary>
		internal Interfaces.N200016.IAlarm[] GetAlarms()
		{
			Interfaces.N200016.IAlarm[] ia = null;
			lock(this.lockobject)
			{
				ia = (Interfaces.N200016.IAlarm[])this.alarms.ToArray(typeof(Interfaces.N200016.IAlarm));
			}

			return(ia);
		}
		#endregion
		
		#region IDisposable members

		#region Constructors

		~AlarmTimer()
		{
			this.Dispose(false);
		}
		#endregion
		
		#region IDisposable declared methods

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// The timer is disposed only through Dispose(); the finalizer path leaves it alone, and
		/// any exception from disposing it is swallowed.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if(disposing)
			{
				try
				{
					this.timer.Dispose();
				}
				catch
				{
				}
			}

		}
		#endregion
		private System.Threading.Timer timer;
		private System.Collections.ArrayList alarms;
		private long starttime;
		private bool running;
		private object lockobject;
		private DateTime reset;
		private int delay = 1000;
		private int ticking;
	}
}
