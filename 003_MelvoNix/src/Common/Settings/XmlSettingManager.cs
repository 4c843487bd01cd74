using System.IO;
using System.Xml.Serialization;

namespace Common.Settings
{
    /// <summary>
    /// Settings kept in a folder as XML: one file a key, holding the value as XmlSerializer writes
    /// it.
    /// </summary>
    public class XmlSettingManager
    {
        readonly string folder;

        public XmlSettingManager(string folder)
        {
            this.folder = folder;
        }

        protected void WriteSetting<T>(string key, T value)
        {
            using (var stream = File.Create(FileOf(key)))
                new XmlSerializer(typeof(T)).Serialize(stream, value);
        }

        /// <summary>
        /// The stored value, or a new T when the key was never written.
        /// </summary>
        protected T ReadSetting<T>(string key) where T : new()
        {
            if (!File.Exists(FileOf(key)))
                return new T();
            using (var stream = File.OpenRead(FileOf(key)))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        string FileOf(string key)
        {
            return Path.Combine(folder, key + ".xml");
        }
    }
}
