/*
 * Converts between JSON text and objects of type T with DataContractJsonSerializer, creating a new
 * serializer on every call. Deserialize encodes the text with the caller's encoding into a memory
 * stream and reads the object from it. Serialize writes the object to a memory stream, rewinds it
 * and reads it back as text.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace RenneDor.Ezsocio.Core.Formaters
{
    public class JsonFormaterHelper<T>
    {

        public static T Deserialize(string jsonDatas, Encoding encoding)
        {
            var jsonSerializer = new DataContractJsonSerializer(typeof (T));
            var data = encoding.GetBytes(jsonDatas);
            using (var stream = new MemoryStream(data))
            {
                stream.Position = 0;
                return (T) jsonSerializer.ReadObject(stream);
            }
        }

        public static string Serialize(T obj)
        {
            var jsonSerializer = new DataContractJsonSerializer(typeof (T));
            using (var ms = new MemoryStream())
            {
                jsonSerializer.WriteObject(ms, obj);
                // After WriteObject the position is at the end of the stream, so without this
                // rewind ReadToEnd would return an empty string.
                ms.Position = 0;
                using (var reader = new StreamReader(ms))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
