/*
 * Cancelable event arguments that carry an object array, which Args returns as given.
 */
using System.ComponentModel;

namespace Galnelin.Frameworks.N400005.Data
{
    public class CreateRowEventArgs: CancelEventArgs
    {
        private object[] args;

        public CreateRowEventArgs(object[] args)
        {
            this.args = args;
        }

        public object[] Args { get { return args; } }
    }
}
