using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace PIE
{
    public partial class DisplayString : Form
    {
        public DisplayString()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Must be set before the form is shown, because Load copies it into the text box.
        /// </summary>
        public string m_strConfirmKey = "";

        // The keys must be sent to the User in a window where they can be copied.
        private void DisplayString_Load(object sender, EventArgs e)
        {
            txtConfirmKey.Text = m_strConfirmKey;
            txtConfirmKey.ReadOnly = true;
        }

        private void btExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btCopy_Click(object sender, EventArgs e)
        {
            // Must be called from different Thread or it will die.
            Thread newThread = new Thread(CopyToClipboard);
            newThread.SetApartmentState(ApartmentState.STA);
            // The text is passed as the thread argument. Join blocks the click handler until the
            // copy finishes.
            newThread.Start(txtConfirmKey.Text);
            newThread.Join();
        }

        public void CopyToClipboard(object str)
        {
            string s = (string)str;
            // SetText throws on an empty string, so an empty key copies nothing.
            if (s != "")
                Clipboard.SetText(s);
        }


        public void SetIntroText(string theText)
        {
            lblTitle.Text = theText;
        }
    }
}
