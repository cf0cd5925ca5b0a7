/*
 * Declares three handler types, each taking AlarmEventArgs and returning nothing.
 */
namespace Galnelin.Executables.N100003a.Delegates
{
    internal delegate void AlarmEventHandler(AlarmEventArgs e);
    internal delegate void AlarmInvokeHandler(AlarmEventArgs e);
    internal delegate void RemoveAlarmHandler(AlarmEventArgs e);
}
