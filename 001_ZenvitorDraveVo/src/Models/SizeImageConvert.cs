/*
 * Holds five conversion parameters, four strings and one integer, each starting at -1 until set.
 */
namespace Zenvitor.DraveVo.Models
{
    /// <summary>
    /// 视频转换参数信息
    /// </summary>
    public class SizeImageConvert
    {
        public string vbps { get; set; } = "-1";
        public string fps { get; set; } = "-1";
        public string abps { get; set; } = "-1";
        public string size { get; set; } = "-1";
        public int samples { get; set; } = -1;
    }
}
