using System;
using System.Windows.Forms;

namespace Galnelin.Executables.N10010
{
    internal static class StaticMethods
    {
        /// <summary>
        /// Lets a text box take only digits; editing keys such as backspace still pass.
        /// </summary>
        internal static void NumericKeyPressValidator(KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                e.Handled = true;
        }
    }
}
