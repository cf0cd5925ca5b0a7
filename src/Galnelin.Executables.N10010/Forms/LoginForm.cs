/*
 * Login dialog that collects a user id and password and checks them through the data framework.
 * TryLogin copies both fields into DCredentials and passes Properties.DataProvider and
 * Properties.DataCredentials to Framework.TryLogin, then turns the returned status code into a
 * true result or a message. The Login button and the Return key both call TryLogin and close the
 * dialog with OK only on success, while Cancel and Escape close it with Cancel. With AutoLogin
 * set, the empty-field checks are skipped, so a caller can fill UserID and Password and call
 * TryLogin directly.
 */
using System;
using System.Windows.Forms;
using Galnelin.Frameworks.N400005.Data;

namespace Galnelin.Executables.N10010.Forms
{
    internal partial class LoginForm : Form
    {
        private String provider;
        /// <summary>
        /// Backs AutoLogin; when true, TryLogin sends the fields to the framework even if either
        /// one is empty.
        /// </summary>
        private bool auto;

        /// <summary>
        /// Create the LoginForm object
        /// </summary>
        internal LoginForm()
        {
            InitializeComponent();
            this.tUserID.Text = string.Empty;
            this.tPassword.Text = string.Empty;
        }

        internal String UserID
        {
            get { return this.tUserID.Text; }
            set { this.tUserID.Text = value; }
        }

        internal String Password
        {
            get { return this.tPassword.Text; }
            set { this.tPassword.Text = value; }
        }

        internal String Provider
        {
            get { return this.provider; }
            set { this.provider = value; }
        }

        internal bool AutoLogin
        {
            get { return auto; }
            set { auto = value; }
        }

        /// <summary>
        /// Validate the user
        /// </summary>
        /// <returns>True if the user is logged in</returns>
        internal bool TryLogin()
        {
            // The wait cursor is set here, and every return path below puts the default cursor
            // back.
            Cursor = Cursors.WaitCursor;

            // Check if auto
            if (!auto)
            {
                if (this.tUserID.Text == string.Empty)
                {
                    MessageBox.Show("User name is required", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.tUserID.Focus();

                    Cursor = Cursors.Default;
                    return false;
                }

                if (this.tPassword.Text == string.Empty)
                {
                    MessageBox.Show("Password is required", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.tPassword.Focus();

                    Cursor = Cursors.Default;
                    return false;
                }
            }

            // Test login
            int loginStatus;
            try
            {
                DCredentials.UserID = this.tUserID.Text;
                DCredentials.Password = this.tPassword.Text;

                // Status 0 means success and returns at once; 1, 2 and 3 each show their own
                // message, and any other value falls through to a false result with no message.
                loginStatus = Framework.TryLogin(Properties.DataProvider, Properties.DataCredentials);
                switch (loginStatus)
                {
                    // Login ok
                    case 0:
                        Cursor = Cursors.Default;
                        return true;

                    // Login failed
                    case 1:
                        MessageBox.Show(String.Format("Login failed for {0}", this.tUserID.Text));
                        break;

                    // Provider not found
                    case 2:
                        MessageBox.Show("Host provider not found");
                        break;

                    // Login error
                    case 3:
                        MessageBox.Show("An unspecified error occured");
                        break;
                }

                Cursor = Cursors.Default;
                return false;
            }
            catch (Exception)
            {
                // A thrown exception is reported with the same message as status 3, and the method
                // returns false.
                MessageBox.Show("An unspecified error occured");
            }

            Cursor = Cursors.Default;
            return false;
        }

        #region GUI Events

        private void BCancelClick(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void BSaveClick(object sender, System.EventArgs e)
        {
            if (TryLogin())
            {
                DialogResult = DialogResult.OK;
                return;
            }

            // TryLogin's own message, if any, has already been shown; this general failure message
            // follows it.
            Cursor = Cursors.Default;
            MessageBox.Show("Login failed", "Login", MessageBoxButtons.OK);
        }

        private void LoginKeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Return triggers a login attempt from either text box, the same
            // as the Login button.
            if (e.KeyCode == Keys.Return)
            {
                if (TryLogin())
                {
                    DialogResult = DialogResult.OK;
                    return;
                }
                MessageBox.Show("Login failed", this.Text, MessageBoxButtons.OK);
                return;
            }
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
        }
        #endregion
    }
}
