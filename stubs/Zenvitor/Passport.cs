// Stand-in for the maker's sign-in, activation and purchase service. It is not available here:
// the account is never signed in or activated, and every window says so. Only a test may set
// the state, through SetState.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zenvitor.CommUtilities.Native.Passport
{
    public class Limited
    {
        public Limited(string benefit, string limit)
        {
            Benefit = benefit;
            Limit = limit;
        }

        public string Benefit { get; }
        public string Limit { get; }
    }

    public class Passport
    {
        public static Passport Instance { get; } = new Passport();

        public event EventHandler OnPassportActivatedStatusChanged = delegate { };

        public bool IsActive { get; private set; }
        public bool IsLogin { get; private set; }
        public List<Limited> Limits { get; private set; } = new List<Limited>();

        private static IntPtr ownerHandle;

        public static void UIInit(IntPtr owner, bool silent)
        {
            ownerHandle = owner;
        }

        /// <summary>
        /// For tests only: the service itself never activates anything.
        /// </summary>
        public void SetState(bool login, bool active)
        {
            IsLogin = login;
            IsActive = active;
            OnPassportActivatedStatusChanged(this, EventArgs.Empty);
        }

        public void InitLimited(List<Limited> limiteds)
        {
            Limits = limiteds;
        }

        public void ShowAccountWindow(bool silent)
        {
            NotAvailable("account");
        }

        public void ShowActiveWindow()
        {
            NotAvailable("activation");
        }

        public void ShowInternalPurchaseWindow(int type, string from, string code, bool modal)
        {
            NotAvailable("purchase");
        }

        public void ShowSoftIdWindow()
        {
            NotAvailable("message");
        }

        private void NotAvailable(string window)
        {
            MessageBox.Show(Control.FromHandle(ownerHandle), "The " + window + " service is not available in this build.",
                "Passport", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
