/*
 * Serializes an object graph to bytes with BinaryFormatter and defines the online states OffLine 0
 * and OnLine 1.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Solredex.CC.Protocols
{
    public static class P2PHelper
    {
        /// <summary>
        /// The object and everything it references must be serializable, or Serialize throws.
        /// </summary>
        public static byte[] GetBinaryFormatData(object data)
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, data);
            return stream.ToArray();
        }
    }

    public enum AccountOnlineState
    {
        OffLine,
        OnLine
    }

    public static class ActiveStatus
    {
        public const int OffLine = 0;
    }
}
