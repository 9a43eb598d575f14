// Stand-in for the maker's product catalogue service: it reads products.txt beside this
// assembly, one line per product and language: id|language|name|home|support|forum|store.
using System;
using System.IO;

namespace Zenvitor.CommUtilities.Native.Common
{
    public enum enumProductID
    {
        PRODUCT_ID_COMPRESS = 1
    }

    public class Product
    {
        public string Name { get; set; }
        public string HomeUrl { get; set; }
        public string SupportUrl { get; set; }
        public string ForumUrl { get; set; }
        public string StoreUrl { get; set; }
    }

    public static class ProductService
    {
        private static readonly string[] lines = File.ReadAllLines(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "products.txt"));

        /// <summary>
        /// The line for the product and language; a language with no line falls back to English.
        /// </summary>
        public static Product GetProductInfo(int productId, string language, string appType, string channel, bool online)
        {
            string[] found = null;
            foreach (string line in lines)
            {
                string[] fields = line.Split('|');
                if (fields.Length == 7 && fields[0] == productId.ToString())
                {
                    if (fields[1] == language)
                    {
                        found = fields;
                        break;
                    }
                    if (found == null || fields[1] == "English")
                    {
                        found = fields;
                    }
                }
            }
            if (found == null)
            {
                throw new ArgumentException("Unknown product " + productId);
            }
            return new Product { Name = found[2], HomeUrl = found[3], SupportUrl = found[4], ForumUrl = found[5], StoreUrl = found[6] };
        }

        public static string GetCommProductIdentify(int productId)
        {
            return "product" + productId;
        }
    }
}
