/*
 * A progress window that other code drives: it advances or resizes its bar and reports whether
 * construction has finished. It also shows text stored earlier by SetString in a modal
 * DisplayString dialog.
 */
using System;
using System.Windows.Forms;

namespace PIE
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
            isInitialized = true;
        }
        /// <summary>
        /// Does not marshal to the UI thread, so IsInvokeRequiredForLoadBar lets a caller decide
        /// whether to invoke.
        /// </summary>
        public void IncrementLoadingBar(int i)
        {
            pb_ProgressBar.Increment(i);
        }
        public void IncrementLoadingBarByOne()
        {
            pb_ProgressBar.Increment(1);
        }
        public bool IsInitialized()
        {
            return isInitialized;
        }
        public bool IsInvokeRequiredForLoadBar()
        {
            return pb_ProgressBar.InvokeRequired;
        }
        public void ShutdownForm()
        {
            Close();
        }
        private bool isInitialized = false;

        private delegate void ConvertMethodInt(int a);

        //String Text to Display
        private String displayText = "";
        public void SetString(string str)
        {
            this.displayText = str;
        }

        public void ShowDisplayForm()
        {
            try
            {
                DisplayString displayString = new DisplayString();
                displayString.m_strConfirmKey = this.displayText;
                displayString.Owner = this;
                // The dialog is modal and owned by this form, and it is disposed after it closes.
                // Errors appear in a message box.
                displayString.ShowDialog();
                displayString.Dispose();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        private void SetLoadBarLength(int length)
        {
            pb_ProgressBar.Maximum = length;
        }

        public void SetLoadBarLength_Invoker(int length)
        {
            ConvertMethodInt loadBarInt = new ConvertMethodInt(SetLoadBarLength);
            // Invoke blocks until the new Maximum is set on the UI thread.
            this.Invoke(loadBarInt, new Object[] {length});

        }
    }
}
