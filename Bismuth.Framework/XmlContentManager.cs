/*
 * Loads named assets out of XML content files under the XNA content root, and passes plain asset
 * names straight to the wrapped ContentManager. Each XML file is deserialized once and kept by
 * file name. Each loaded asset is cached by file and asset name, so repeated loads return the same
 * object unless a new instance is requested. Unload clears both caches.
 */
using Bismuth.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Content;

namespace Bismuth.Framework
{
    public class XmlContentManager
    {
        private ContentManager _content;
        private Type[] _assetTypes;
        private XmlSerializer<XmlContent> _serializer;

        /// <summary>
        /// The file cache ignores the case of the file name. The asset cache compares both names
        /// through the struct's default field equality, which is case-sensitive.
        /// </summary>
        private Dictionary<string, XmlContent> _loadedXmlContent = new Dictionary<string, XmlContent>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<AssetKey, object> _loadedAssets = new Dictionary<AssetKey, object>();

        private XmlContentLoadParameters _loadParameters = new XmlContentLoadParameters();
        public XmlContentLoadParameters LoadParameters { get { return this._loadParameters; } }

        public XmlContentManager(ContentManager content, params Type[] assetTypes)
        {
            this._content = content;
            this._assetTypes = assetTypes;
            // The extra types let the serializer recognise the asset subclasses stored in the
            // Content list.
            this._serializer = new XmlSerializer<XmlContent>(assetTypes);
        }

        public ContentManager Content { get { return this._content; } }

        public T Load<T>(string assetName)
        {
            return this._content.Load<T>(assetName);
        }

        public T Load<T>(string fileName, string assetName)
        {
            return Load<T>(fileName, assetName, false);
        }

        public T Load<T>(string fileName, string assetName, XmlContentLoadParameters parameters)
        {
            return this.Load<T>(fileName, assetName, false, parameters);
        }

        public T Load<T>(string fileName, string assetName, bool newInstance)
        {
            return this.Load<T>(fileName, assetName, newInstance, this._loadParameters);
        }

        public T Load<T>(string fileName, string assetName, bool newInstance, XmlContentLoadParameters parameters)
        {
            // newInstance skips the asset cache and leaves it unchanged, but still reuses the
            // parsed file, so the asset's Load runs again.
            if (newInstance)
            {
                return (T)LoadNewInstance(fileName, assetName, parameters);
            }

            object result;
            AssetKey key = new AssetKey(fileName, assetName);

            if (!_loadedAssets.TryGetValue(key, out result))
            {
                result = LoadNewInstance(fileName, assetName, parameters);
                _loadedAssets.Add(key, result);
            }

            return (T)result;
        }

        private object LoadNewInstance(string fileName, string assetName, XmlContentLoadParameters parameters)
        {
            // For example, root Content and fileName effects/fire give Content\effects\fire.xml on
            // Windows, after the alternate separators are normalized.
            string path = GetCleanPath(this._content.RootDirectory + Path.DirectorySeparatorChar + fileName + ".xml");

            XmlContent xmlContent;
            if (!_loadedXmlContent.TryGetValue(fileName, out xmlContent))
            {
                Console.WriteLine("Loading content file: {0}", path);
                xmlContent = _serializer.Load(path);
                _loadedXmlContent.Add(fileName, xmlContent);
            }

            foreach (var asset in xmlContent)
            {
                // The first asset whose Name matches exactly (case-sensitive) is loaded, so later
                // duplicates in the same file are never reached.
                if (asset.Name == assetName)
                    return asset.Load(this, parameters);
            }

            throw new Exception(string.Format("Asset '{0}' not found in content file '{1}'", assetName, fileName));
        }

        private string GetCleanPath(string path)
        {
            return path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }

        public void Unload()
        {
            this._loadedXmlContent.Clear();
            // Only the XML-side caches are cleared; anything loaded through the wrapped
            // ContentManager stays loaded there.
            this._loadedAssets.Clear();
        }

        private struct AssetKey
        {
            public string FileName;
            public string AssetName;

            public AssetKey(string fileName, string assetName)
            {
                FileName = fileName;
                AssetName = assetName;
            }
        }
    }
}
