/*
 * Routes account work through the shared Passport.Instance object: the read-only properties report
 * its activation and login state, and the display methods open its account, activation, purchase
 * and message windows. Initialize has to be called before VipMightChanged can fire, because only
 * InitPassport attaches a handler to the passport's activation-status event. InitLimites hands the
 * passport four localized benefit texts, three of them paired with a localized limit text.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenvitor.CommUtilities.Native.Passport;

namespace Zenvitor.DraveVo
{
    //帐户的数据和服务，及相关信息
    public static class Account
    {
        public static event EventHandler PassportWillExpire = delegate { };
        public static event Action<int> NewMessage = delegate { };
        /// <summary>
        /// Starts as an empty delegate so the handler in InitPassport can raise it without a null
        /// check, even when nothing has subscribed.
        /// </summary>
        public static event Action VipMightChanged = delegate { };

        public static void Initialize()
        {
            InitPassport();
        }

        public static bool ShowAcountMessages
        {
            get { return showMessage; }
        }

        public static bool IsOtherChannel
        {
            // The comparison is exact and case-sensitive. AppType starts as an empty string, so
            // this is false until AppConfig loads or sets a matching value.
            get { return AppConfig.AppType.Equals("medianavi"); }
        }

        //UI相关

        public static bool IsActived
        {
            get { return Passport.Instance.IsActive;}
        }

        public static bool IsLogged
        {
            get { return Passport.Instance.IsLogin; }
        }

        // 显示账号窗口
        public static void Display()
        {
            Passport.Instance.ShowAccountWindow(false);
        }

        //显示激活窗口
        public static void ShowActiveWindow()
        {
            Passport.Instance.ShowActiveWindow();
        }

        //显示购买窗口
        public static void Purchase()
        {
            Passport.Instance.ShowInternalPurchaseWindow(0, "", "", true);
        }

        // 显示消息框
        public static void DisplayMessageCenter(Control caller)
        {
            Passport.Instance.ShowSoftIdWindow();
        }

        public static void InitLimites()
        {
            List<Limited> limiteds = new List<Limited>
            {
                new Limited(LangEx.Get("VipBenefits1"), LangEx.Get("Limit1")),
                new Limited(LangEx.Get("VipBenefits2"), LangEx.Get("Limit2")),
                new Limited(LangEx.Get("VipBenefits3"), LangEx.Get("Limit3")),
                new Limited(LangEx.Get("VipBenefits4"), "")
            };

            Passport.Instance.InitLimited(limiteds);
        }

        //init passport
        static void InitPassport()
        {
            // Each call to Initialize adds one more handler, so calling it twice raises
            // VipMightChanged twice for every status change.
            Passport.Instance.OnPassportActivatedStatusChanged += (sender, e) =>
            {
                VipMightChanged();
            };
        }

        private static bool showMessage = true;
        private static ILog log = LogManager.GetLogger(typeof(Account));
    }
}
