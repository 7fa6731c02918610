/*
 * Parses XML property-list resources into DictionaryAttribute or ArrayAttribute trees and caches
 * each result by path. The public entry points pass a per-type parse function and cache to
 * ParseResourceFile. That method locks on a per-path object, so one path is parsed by one thread
 * at a time, and it wraps every cache read and write in a shared lock. Parsing opens the stream
 * through the ResourceProvider and reads the root plist element's top-level dict or array. It then
 * recurses through ParseValue for nested nodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Resources;


namespace Zenmerio.DataLayer
{
    public static class PlistParseHelper
    {
        /// <summary>
        /// Supplies the per-path lock object used in ParseResourceFile.
        /// </summary>
        private static NamedLock _NamedLock = new NamedLock();
        /// <summary>
        /// Guards both caches and is held only for the lookup and the store, never during parsing.
        /// </summary>
        private static System.Object _CacheLock = new System.Object();

        /// <summary>
        /// Parse results keyed by resource path; this class never removes entries.
        /// </summary>
        private static Dictionary<string, DictionaryAttribute> DictionaryCache = new Dictionary<string, DictionaryAttribute>();
        private static Dictionary<string, ArrayAttribute> ArrayCache = new Dictionary<string, ArrayAttribute>();

        /// <summary>
        /// When throwExceptionIfNotFound is false and the stream is null, null is returned
        /// without parsing.
        /// </summary>
        private static DictionaryAttribute ParseResourceFileDictionaryImplementation(string path, bool throwExceptionIfNotFound, ResourceProvider resourceProvider)
        {
            DictionaryAttribute result = null;
            using (Stream stream = getStream(resourceProvider, path, throwExceptionIfNotFound))
            {
                result = stream == null ? null : ParseStreamDictionary(stream);
            }
            // When the flag is true, getStream has already thrown for a missing stream, so this
            // check covers only a null parse result.
            if (throwExceptionIfNotFound && result == null) throw new IOException("Found a stream at " + path + ", but could not parse to a DictionaryAttribute.");
            return result;
        }

        private static ArrayAttribute ParseResourceFileArrayImplementation(string path, bool throwExceptionIfNotFound, ResourceProvider resourceProvider)
        {
            using (Stream stream = getStream(resourceProvider, path, throwExceptionIfNotFound))
            {
                var plist = stream == null ? null : ParseStreamArray(stream);
                if (throwExceptionIfNotFound && plist == null) throw new IOException("Found a stream at " + path + ", but could not parse to an ArrayAttribute.");
                return plist;
            }
        }

        public static TAttribute ParseResourceFile<TAttribute>(string path, bool throwExceptionIfNotFound, ResourceProvider resourceProvider, Func<string, bool, ResourceProvider, TAttribute> parseImplementation, Dictionary<string, TAttribute> cache)
        {
            TAttribute result = default(TAttribute);
            // The path lock is taken first and the cache lock inside it. Different paths can parse
            // at the same time, while a second caller for the same path waits and then finds the
            // first caller's cached result.
            lock (_NamedLock.NamedObject(path))
            {
                lock (_CacheLock)
                {
                    if (cache.ContainsKey(path))
                    {
                        result = cache[path];
                    }
                }
                // A cached null counts as a miss, so a path that yielded null is parsed again on
                // every call.
                if (result == null)
                {
                    result = parseImplementation(path, throwExceptionIfNotFound, resourceProvider);
                    lock (_CacheLock)
                    {
                        cache[path] = result;
                    }
                }
            }
            return result;
        }

        public static DictionaryAttribute ParseResourceFileDictionary(string path, bool throwExceptionIfNotFound, ResourceProvider resourceProvider)
        {

            return ParseResourceFile<DictionaryAttribute>(path,
                                                          throwExceptionIfNotFound,
                                                          resourceProvider,
                                                          ParseResourceFileDictionaryImplementation,
                                                          DictionaryCache);
        }

        public static ArrayAttribute ParseResourceFileArray(string path, bool throwExceptionIfNotFound, ResourceProvider resourceProvider)
        {
            return ParseResourceFile<ArrayAttribute>(path,
													 throwExceptionIfNotFound,
													 resourceProvider,
													 ParseResourceFileArrayImplementation,
                                                     ArrayCache);
        }

        private static ArrayAttribute ParseStreamArray(Stream stream)
        {
			XDocument doc = XDocument.Load(stream);
			// Only the first array under the root plist element is read. If either element is
			// missing, Element returns null and the chained call throws NullReferenceException.
			var result = ParseArray(doc.Element("plist").Element("array").Elements());
			return result;
		}

        private static DictionaryAttribute ParseStreamDictionary(Stream stream)
        {
            XDocument doc = XDocument.Load(stream);
            var result = ParseDictionary(doc.Element("plist").Element("dict").Elements());
            return result;
        }

        private static Stream getStream(ResourceProvider provider, string path, bool throwExceptionIfNotFound)
        {
            if (path == null)
            {
                throw new IOException("Path is null!");
            }
            // With throwExceptionIfNotFound false, a null stream flows back to the callers, which
            // then return null without parsing.
            Stream result = provider.GetStream(path, false, true);

            if (throwExceptionIfNotFound && result == null)
            {
                throw new IOException("No stream found at " + path);
            }
            return result;
		}

		private static ArrayAttribute ParseArray(IEnumerable<XElement> elements)
		{
			List<GenericAttribute> array = new List<GenericAttribute>();
			foreach (var element in elements)
			{
                GenericAttribute value = ParseValue(element);
				array.Add(value);
			}
			return new ArrayAttribute(array);
		}

		/// <summary>
		/// Plist dicts alternate key and value elements, so the first element of each pair is read
		/// as key text and the next is parsed as its value. For
		/// &lt;key&gt;a&lt;/key&gt;&lt;integer&gt;1&lt;/integer&gt;&lt;key&gt;a&lt;/key&gt;&lt;true/&gt;,
		/// the second pair overwrites the first and leaves a mapped to true. A trailing key with no
		/// value is dropped.
		/// </summary>
		private static DictionaryAttribute ParseDictionary(IEnumerable<XElement> elements)
		{
			var dictionary = new Dictionary<string, GenericAttribute>();
			string key = null;
			foreach (var element in elements)
			{
				if (key == null)
				{
					key = element.Value;
				}
				else
				{
					GenericAttribute value = ParseValue(element);
					dictionary[key] = value;
					key = null;
				}
			}
			return new DictionaryAttribute(dictionary);
		}

		/// <summary>
		/// Maps the element name to an attribute type. Integers are kept as StringAttribute text,
		/// reals go through DoubleAdditions.TryParse, and true and false are identified by the
		/// element name alone.
		/// </summary>
		private static GenericAttribute ParseValue(XElement e)
		{
			GenericAttribute attribute;
			string type = e.Name.ToString();
			string value = e.Value;
			switch (type)
			{
				case "string":
                    attribute = new StringAttribute(value, false);
					break;
				case "integer":
					attribute = new StringAttribute(value, false);
					break;
				case "real":
					attribute = new DoubleAttribute(DoubleAdditions.TryParse(value));
					break;
				case "true":
					attribute = new BooleanAttribute(true);
					break;
				case "false":
					attribute = new BooleanAttribute(false);
					break;
				case "array":
					attribute = ParseArray(e.Elements());
					break;
				case "dict":
					attribute = ParseDictionary(e.Elements());
					break;
				// Any other element name, such as date or data, throws ArgumentException.
				default:
					throw new ArgumentException("Unknown Plist node");
				}
			return attribute;
		}

	}

}
