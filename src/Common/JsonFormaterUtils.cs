/*
 * Converts objects to and from JSON text with DataContractJsonSerializer, so types must be
 * serializable by that serializer. Serialize writes into a memory stream and reads it back as
 * text. Deserialize turns the string into bytes, using UTF-8 unless told otherwise, and reads the
 * object from them.
 */
using System.Data.Linq;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace RenneDor.Ezsocio.Core.Common
{
    public static class JsonFormaterUtils
    {
        /// <summary>
        /// 序列化对象
        /// </summary>
        /// <typeparam name="T">序列化对象的类型</typeparam>
        /// <param name="obj">当前要序列化的对象</param>
        /// <returns>返回字符串结果</returns>
        public static string Serialize<T>(T obj)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                // The stream is rewound after writing; otherwise ReadToEnd would start at the end
                // and return an empty string.
                ms.Position = 0L;
                using (var reader = new StreamReader(ms))
                {
                    return reader.ReadToEnd();
                }
            }

        }
        /// <summary>
        /// 类型反序列化
        /// </summary>
        /// <typeparam name="T">转换的类型</typeparam>
        /// <param name="jsonDatas">json类型的字符串</param>
        /// <returns></returns>
        public static T Deserialize<T>(string jsonDatas)
        {
            return Deserialize<T>(jsonDatas, Encoding.UTF8);
        }
        /// <summary>
        /// 类型反序列化
        /// </summary>
        /// <typeparam name="T">转换的类型</typeparam>
        /// <param name="jsonDatas">json类型的字符串</param>
        /// <param name="encoding">编码格式</param>
        /// <returns></returns>
        public static T Deserialize<T>(string jsonDatas, Encoding encoding)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            // ReadObject parses exactly these bytes, so the encoding must be one the serializer
            // can read, such as the UTF-8 default.
            var buffers = encoding.GetBytes(jsonDatas);
            using (var ms = new MemoryStream(buffers))
            {
                ms.Position = 0L;
                return (T)serializer.ReadObject(ms);
            }
        }
    }
}
