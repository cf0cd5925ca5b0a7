/*
 * Declares a parameterless callback type that returns an array of IAlarm.
 */
using Galnelin.Interfaces.N200016;

namespace Galnelin.Executables.N100003a.Delegates
{   
    internal delegate IAlarm[] GetAlarmHandler();    
}
