/*
 * Supplies the product's fixed identity (ID and version texts) and looks up its details through
 * ProductService, using that ID with AppConfig's current language and type. ProductInfo queries
 * the service on every read, so Name and each Urls member reflect the settings at that moment.
 */
using System;
using Zenvitor.CommUtilities.Native.Common;

namespace Zenvitor.DraveVo
{
    static class App
    {
        public static Product ProductInfo
        {
            get { return ProductService.GetProductInfo((int)ProductID, AppConfig.AppLanguage, AppConfig.AppType, "", true); }
        }

        public static string Name
        {
            get { return ProductInfo.Name; }
        }
        public static string Version
        {
            get
            {
                return "V1.1.18 (Build 07/14/2023)";
            }
        }
        public static string ShortVersion
        {
            get
            {
                // BehaviorData writes this unquoted as app_version in its JSON, so it must stay
                // digits only.
                return "1118";
            }
        }
        public static string CommonName
        {
            get { return ProductService.GetCommProductIdentify((int)ProductID); }
        }

        public static enumProductID ProductID
        {
            get { return enumProductID.PRODUCT_ID_COMPRESS; }
        }

        public static string AppType
        {
            get { return AppConfig.AppType; }
        }

        public static bool StartedByUnlimited { get; set; }
    }
}
