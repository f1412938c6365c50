// Stand-in for the Atlas server: the utility that copies a serial object deeply, so that a
// manager of the stand-in hands out and keeps copies, never the object a caller goes on changing.
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CALBEREL.Atlas.ATUtility
{
    public static class ATSerialCopy
    {
        /// <summary>A deep copy of a [Serializable] object; null stays null.</summary>
        public static T Copy<T>(T a_object) where T : class
        {
            if (a_object == null)
            {
                return null;
            }

            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, a_object);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
