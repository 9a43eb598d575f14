/*
 * Exposes the product's web addresses, each taken from a fresh App.ProductInfo lookup on every
 * access.
 */
namespace Zenvitor.DraveVo
{
    static class Urls
    {
        public static string HomePage { get { return App.ProductInfo.HomeUrl; } }
        public static string Support { get { return App.ProductInfo.SupportUrl; } }
        public static string Forum { get { return App.ProductInfo.ForumUrl; } }
        public static string Purchase { get { return App.ProductInfo.StoreUrl; } }
    }
}
