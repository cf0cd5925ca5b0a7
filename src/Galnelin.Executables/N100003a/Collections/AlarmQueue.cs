using System;
using System.Diagnostics;
using System.Threading;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Galnelin.Executables.N100003a.Collections {
	internal class AlarmQueue : IDisposable {
		private Executables.N100003a.Delegates.AlarmEventHandler _AlarmEvent;
		internal event Executables.N100003a.Delegates.AlarmEventHandler AlarmEvent {
			[MethodImpl(MethodImplOptions.Synchronized)] add { _AlarmEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { _AlarmEvent -= value; }
		}
		private void OnAlarmEvent(Executables.N100003a.Delegates.AlarmEventArgs e) {
			if (this._AlarmEvent != null)
				_AlarmEvent(e);
		}
		private Executables.N100003a.Delegates.ProcessingEventHandler _ProcessingEvent;
		internal event Executables.N100003a.Delegates.ProcessingEventHandler ProcessingEvent {
			[MethodImpl(MethodImplOptions.Synchronized)] add { _ProcessingEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { _ProcessingEvent -= value; }
		}
		private void OnProcessingEvent(Executables.N100003a.Delegates.ProcessingEventArgs e) {
			this.processing = e.Value;
			if (this._ProcessingEvent != null) {
				_ProcessingEvent(e);
			}
		}
		#region Fields
		private bool isdisposed = false;
		Queue q;
		Thread t;
		object lockobject;
		private bool processing;
		#endregion
		
		#region Constructors
		internal AlarmQueue() {
			lockobject = new object();
			this.q = new Queue();
			// The worker starts here as a foreground thread and keeps running until Dispose ends
			// its loop.
			t = new Thread(new ThreadStart(ThreadLoop));
			t.Start();
		}
		#endregion
		#region Properties
		internal bool Processing { get { return this.processing; } }
		internal int Count { get { return q.Count; } }
		#endregion
		#region Methods
		private void ThreadLoop() {
			while(!this.isdisposed) {
				lock(lockobject) {
					// Set Processing = false before waiting.
					OnProcessingEvent(new Executables.N100003a.Delegates.ProcessingEventArgs(false));
					// Wait releases lockobject so EnterQueue can enqueue and pulse, then takes the
					// lock back before returning. An alarm entered, or a Dispose, between two rounds
					// is there already: its pulse found no one waiting.
					if(q.Count == 0 && !this.isdisposed)
						Monitor.Wait(lockobject);
					// Break Wait if disposed.
					if(this.isdisposed)
						break;
					// Set Processing = true because waiting for processing.
					OnProcessingEvent(new Executables.N100003a.Delegates.ProcessingEventArgs(true));
					// Process all items that are queued.
					while(q.Count>0) {
						// Handlers run on the worker thread in enqueue order while the lock is
						// held, so EnterQueue callers block until the whole queue is drained.
						OnAlarmEvent(new Executables.N100003a.Delegates.AlarmEventArgs((Interfaces.N200016.IAlarm)q.Dequeue()));
					}
				}
			}
		}
		internal void EnterQueue(Galnelin.Interfaces.N200016.IAlarm alarm ) {
			// Lock the queue.
			lock(this.lockobject) {
				this.q.Enqueue(alarm); // Add the object to the queue.
				Monitor.Pulse(this.lockobject); // Notify the thread to process the object.
			}
		}
		#endregion
		#region Destructors
		~AlarmQueue() {
			// Finalizer calls Dispose(false)
			Dispose(false);
		}
		#endregion
		#region Implementation of IDisposable
		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		protected void Dispose(bool disposing) {
			if (disposing ) {
				// The flag is set before pulsing so the woken worker sees it and leaves the loop
				// instead of processing.
				this.isdisposed = true;
				lock(this.lockobject) {
					Monitor.Pulse(this.lockobject);
				}
			}
		}
		#endregion
	}
}
