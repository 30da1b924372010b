using System;
using System.Threading;
using System.Windows.Forms;

namespace PIE
{
    static class Program
    {
        // CRegistry's HKEY value for HKEY_CURRENT_USER.
        private const int REG_HKEY_CURRENT_USER = 2;

        /// <summary>
        /// Writes each name=value argument under the key in the first argument, below
        /// HKEY_CURRENT_USER, and shows what the registry then holds as the confirmation key.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: PIE.exe <key below HKEY_CURRENT_USER> [name=value ...]");
                return;
            }

            Form1 form = new Form1();
            form.Shown += delegate { new Thread(() => Update(form, args)).Start(); };
            Application.Run(form);
        }

        // Runs on a worker thread; the form's own calls run on the UI thread.
        private static void Update(Form1 form, string[] args)
        {
            string strKey = args[0];
            form.SetLoadBarLength_Invoker(args.Length - 1);

            string[] confirmKey = new string[args.Length - 1];
            for (int i = 1; i < args.Length; i++)
            {
                // An argument with no '=' passes a null value.
                string[] nameValue = args[i].Split(new char[] { '=' }, 2);
                CRegistry.WriteRegistry(strKey, nameValue[0], nameValue.Length > 1 ? nameValue[1] : null, REG_HKEY_CURRENT_USER);
                form.Invoke(new MethodInvoker(form.IncrementLoadingBarByOne));
                confirmKey[i - 1] = nameValue[0] + "=" + CRegistry.ReadRegistry(strKey, nameValue[0], "", REG_HKEY_CURRENT_USER, false);
            }

            form.SetString(String.Join(Environment.NewLine, confirmKey));
            form.Invoke(new MethodInvoker(delegate
            {
                form.ShowDisplayForm();
                form.ShutdownForm();
            }));
        }
    }
}
