/*
 * Renders SVG resources embedded in this assembly at the DPI-scaled size and caches each bitmap by
 * file name. The size is not part of the key, so a later call with another size returns the first
 * image.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Svg;
using System.Collections.Generic;
using System.Xml;

namespace Zenvitor.DraveVo {
  internal static class SvgImageHelper {
    private const string spaceName = "Zenvitor.DraveVo.Resources.";

    private static Dictionary<string, Image> svgImages = new Dictionary<string, Image>();

    //获取图片，只限于DpiHelper所提供的DPI
    public static Image GetImage(string fileName, int width, int height) {
      return GetImage(fileName, new Size(width, height));
    }

    public static Image GetImage(string fileName, Size svgSize) {
      if (svgImages.ContainsKey(fileName)) {
        //返回已经暂存的图片
        Image image;
        svgImages.TryGetValue(fileName, out image);
        return image;
      }
      var scaledSize = DpiHelper.GetScaledSize(svgSize.Width, svgSize.Height);
      var url = spaceName + fileName + ".svg";
      XmlDocument xmlDoc = new XmlDocument();
      using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(url)) {
        // A missing resource returns null without caching, so each call retries the lookup.
        if (stream == null) return null;
        xmlDoc.Load(stream);
      }

      var svgImage = SvgDocument.Open(xmlDoc).Draw(scaledSize.Width, scaledSize.Height);
      svgImages.Add(fileName, svgImage);
      return svgImage;
    }
  }
}
