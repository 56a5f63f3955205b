/*
 * Typed wrapper over XmlSerializer that reads or writes a single T to a file. Every Load overload
 * funnels into the last one, which opens the file for reading. When a mode is not given it
 * defaults to OpenOrCreate, and when a fallback is not given it defaults to default(T).
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Bismuth.Framework.Helpers
{
    public class XmlSerializer<T> : XmlSerializer
    {
        public XmlSerializer()
            : base(typeof(T))
        {
        }

        public XmlSerializer(params Type[] extraTypes)
            : base(typeof(T), extraTypes)
        {
        }

        public T Load(string fileName)
        {
            return Load(fileName, FileMode.OpenOrCreate, default(T));
        }

        public T Load(string fileName, T defaultValue)
        {
            return Load(fileName, FileMode.OpenOrCreate, defaultValue);
        }

        public T Load(string fileName, FileMode fileMode)
        {
            return Load(fileName, fileMode, default(T));
        }

        public T Load(string fileName, FileMode fileMode, T defaultValue)
        {
            T value;
            using FileStream stream = new FileStream(fileName, fileMode, FileAccess.Read);
            // Deserialize throws on an empty stream, so a zero-length file returns defaultValue
            // instead.
            if (stream.Length == 0)
                value = defaultValue;
            else
                value = (T)Deserialize(stream);
            return value;
        }

        public void Save(string fileName, T value)
        {
            // FileMode.Create truncates any existing file before writing.
            FileStream stream = new FileStream(fileName, FileMode.Create);
            Serialize(stream, value);
            stream.Flush();
            stream.Close();
        }
    }
}
