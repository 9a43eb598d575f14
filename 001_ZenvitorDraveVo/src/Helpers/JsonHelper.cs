/*
 * Deserializes a JSON string into a T using a default Newtonsoft.Json serializer.
 */
using System.IO;

namespace Zenvitor.DraveVo.Helpers
{
    public static class JsonHelper
    {
        public static T GetView<T>(string json)
        {
            return new Newtonsoft.Json.JsonSerializer().Deserialize<T>(
                new Newtonsoft.Json.JsonTextReader(new StringReader(json)));
        }
    }
}
