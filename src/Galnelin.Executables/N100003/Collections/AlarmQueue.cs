/*
 * Namn:  AlarmQueue.cs
 * Syfte: Innehåller en kö med larm (datat typ IAlarm) 
 */

using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading;
using Galnelin.Executables.N100003.Delegates;
using Galnelin.Interfaces.N200016;

namespace Galnelin.Executables.N100003.Collections
{

	/// <summary>
	/// One worker thread, started by the constructor, takes alarms handed to EnterQueue and raises
	/// AlarmEvent for each one in the order it was entered.
	/// </summary>
	internal class AlarmQueue : IDisposable {
		# region fields

		// Delegated ...
		private AlarmEventHandler ar;
		private ProcessingEventHandler at;

		private bool isdisposed;
		private Queue q;
		private Thread t;
		/// <summary>
		/// Guards q and is the monitor that EnterQueue and Dispose pulse and that ThreadLoop waits
		/// on.
		/// </summary>
		private object lockobject;
		/// <summary>
		/// Written only by OnProcessingEvent: false while the loop is idle or about to wait, true
		/// while it drains the queue.
		/// </summary>
		private bool processing;
		# endregion

		# region event-delrattigheter ...
		internal event AlarmEventHandler AlarmEvent {
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add {
				ar += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove {
				ar -= value;
			}
		}
		
		private void OnAlarmEvent(AlarmEventArgs e) {
			if (ar != null) {
				ar(e);
			}
		}

		internal event ProcessingEventHandler ProcessingEvent {
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add {
				at += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove {
				at -= value;
			}
		}

		private void OnProcessingEvent(ProcessingEventArgs e) {
			// keep status ...
			processing = e.Value;
			if (at != null) {
				at(e);
			}
		}
		# endregion

		# region construction

		internal AlarmQueue() {
			lockobject = new object();
			q = new Queue();
			// The loop runs on its own thread from construction on, and only Dispose(true) lets it
			// end.
			t = new Thread(new ThreadStart(ThreadLoop));
			t.Start();
		}

		# endregion

		internal bool Processing {
			get {
				return processing;
			}
		}

		# region properties

		internal int Count {
			get {
				return q.Count;
			}
		}

		# endregion

		# region private methods

		private void ThreadLoop() {
			while (!isdisposed) {
				lock (lockobject) {
					OnProcessingEvent(new ProcessingEventArgs(false));
					// Wait releases lockobject so EnterQueue can enqueue and pulse, and returns
					// only after the lock is held again. An alarm entered, or a Dispose, between two
					// rounds is there already: its pulse found no one waiting.
					if (q.Count == 0 && !isdisposed) {
						Monitor.Wait(lockobject);
					}
					if (isdisposed) {
						break;
					}
					OnProcessingEvent(new ProcessingEventArgs(true));
					// Each alarm present is drained in one round under the lock. For example, with
					// A and B entered before the worker wakes, one round raises two events, A then
					// B. Calls to EnterQueue from other threads block until those handlers return.
					while (q.Count > 0) {
						IAlarm alarm =  (IAlarm)q.Dequeue();
						Console.WriteLine("Dequeuing alarm {0} from queue", alarm.ObjectID);
						OnAlarmEvent(new AlarmEventArgs(alarm));
					}
				}
			}
		}
		
		# endregion

		# region public methods

		internal void EnterQueue(IAlarm alarm) {
			lock (lockobject) {
				Console.WriteLine(String.Format("Enqueuing alarm {0}", alarm.ObjectID));
				q.Enqueue(alarm);
				// Wakes the worker if it is waiting. If it is busy, the loop still finds the alarm
				// through q.Count on its next round.
				Monitor.Pulse(lockobject);
			}
		}

		# endregion


		# region IDisposable Members

		/// <summary>
		/// Dispose(false) does nothing, so the worker thread stops only through Dispose().
		/// </summary>
		~AlarmQueue() {      // destructor
			Dispose(false);
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);       
		}

		protected void Dispose(bool disposing) {
			if (disposing) {
				// Set before the pulse, so the woken loop breaks out. Alarms still queued at that
				// point are not raised.
				this.isdisposed = true;
				lock (lockobject) {
					Monitor.Pulse(lockobject);
				}
			}
		}

		# endregion
	}

}
