/*
 * Converts objects to and from JSON text in UTF-8 using DataContractJsonSerializer.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Utilities
{
    public static class Json
    {
        public static string Serialize(object p)
        {
            if (p == null)
            {
                return "";
            }
            MemoryStream ms = new MemoryStream();
            // The serializer is built for the runtime type of p, so a derived object is written
            // with its own data contract.
            DataContractJsonSerializer ser = new DataContractJsonSerializer(p.GetType());
            ser.WriteObject(ms, p);
            byte[] json = ms.ToArray();
            ms.Close();
            return Encoding.UTF8.GetString(json, 0, json.Length);
        }
        public static T Deserialize<T>(string sJSON)
        {
            T tRet = default(T);
            if (sJSON == null || sJSON == "")
            {
                // Null or empty input yields default(T), which is null for reference types;
                // malformed JSON throws from ReadObject to the caller.
                return tRet;
            }

            MemoryStream mstream = new MemoryStream(Encoding.UTF8.GetBytes(sJSON));
            tRet = (T)new DataContractJsonSerializer(typeof(T)).ReadObject(mstream);
            mstream.Close();
            return tRet;
        }
    }
}
