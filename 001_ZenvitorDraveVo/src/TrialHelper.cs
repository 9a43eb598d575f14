using System.Windows.Forms;

namespace Zenvitor.DraveVo
{
    /// <summary>
    /// The limits of an account that is not activated.
    /// </summary>
    public static class TrialHelper
    {
        /// <summary>
        /// Free image compressions left in this run; each compressed image uses one.
        /// </summary>
        public static int BalanceCount
        {
            get { return Account.IsActived ? int.MaxValue : balanceCount; }
            set { balanceCount = value; }
        }

        private static int balanceCount = 3;

        public static long VideoFileSizeLimit { get; } = 100L * 1024 * 1024;

        public static long PdfFileSizeLimit { get; } = 10L * 1024 * 1024;

        /// <summary>
        /// Shows what VIP gives beside the free limits; Yes leads to the purchase, or to the
        /// activation for the other channel. A silent warning shows nothing.
        /// </summary>
        public static void WarnTrial(bool silent)
        {
            if (silent)
            {
                return;
            }
            string text = LangEx.Get("GetVip") + ":";
            for (int i = 1; i <= 4; i++)
            {
                text += "\n- " + LangEx.Get("VipBenefits" + i);
                if (i < 4)
                {
                    text += " (" + LangEx.Get("Limit" + i) + ")";
                }
            }
            Form owner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (MessageBox.Show(owner, text, App.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                if (Account.IsOtherChannel)
                {
                    Account.ShowActiveWindow();
                }
                else
                {
                    Account.Purchase();
                }
            }
        }
    }
}
