/*
 * Event argument types that carry either an alarm or one boolean. The boolean kinds share a
 * settable Value from an abstract base that only subclasses can construct, and each kind sets
 * Value from its constructor argument.
 */
using System;

using Galnelin.Interfaces.N200016;

namespace Galnelin.Executables
{
	namespace N100003a.Delegates
	{
		class AlarmEventArgs : EventArgs
		{
			IAlarm ia;

			internal IAlarm Alarm { get { return (ia); } }

			internal AlarmEventArgs(IAlarm alarm)
			{
				ia = alarm;
			}
		}
		abstract class BoolEventArgs : EventArgs
		{
			private bool value;
			internal bool Value { get { return (value); } set { this.value = value; } }

			protected BoolEventArgs() { }
		}
		class ProcessingEventArgs : BoolEventArgs
		{
			internal ProcessingEventArgs(bool processing)
			{
				Value = processing;
			}
		}
		class RunStateEventArgs : BoolEventArgs
		{
			/// <summary>
			/// Cancel starts false and is independent of Value, so one args object carries both a
			/// state and a writable flag.
			/// </summary>
			bool cancel;
			internal bool Cancel { get { return (cancel); } set { cancel = value; } }

			internal RunStateEventArgs(bool state)
			{
				Value = state;
			}
		}
	}
}
