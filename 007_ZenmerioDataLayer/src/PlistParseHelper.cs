/*
 * Reads XML property-list resources into a tree of attribute objects and caches the parsed root
 * for each path. ParseResourceFileDictionary and ParseResourceFileArray each pass a parse delegate
 * and their own cache to the generic ParseResourceFile, which locks on the path and stores the
 * result. Each delegate gets a stream from the ResourceProvider and loads it as XML. It then hands
 * the children of the root dict or array to ParseDictionary or ParseArray, which call ParseValue
 * for every value, recursing into nested arrays and dicts. Both caches are shared static state
 * guarded by one lock.
 */
using System;
using System.Xml.Linq;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Resources;


namespace Zenmerio.DataLayer
{
	public static class PlistParseHelper
	{
		/// <summary>
		/// Supplies the object that ParseResourceFile locks for each path.
		/// </summary>
		private static NamedLock _NamedLock = new NamedLock();
		
		/// <summary>
		/// Guards both DictionaryCache and ArrayCache, and is held only around reads and writes of
		/// those dictionaries, never while parsing.
		/// </summary>
		private static object _CacheLock = new object();
		private static Dictionary<string, DictionaryAttribute> DictionaryCache = new Dictionary<string, DictionaryAttribute>();
		private static Dictionary<string, ArrayAttribute> ArrayCache = new Dictionary<string, ArrayAttribute>();
		/// <summary>
		/// Returns null when the provider has no stream and throwExceptionIfNotFound is false; with
		/// the flag set, getStream throws before any parsing.
		/// </summary>
		private static Func<string, bool, ResourceProvider, DictionaryAttribute> ParseResourceFileDictionaryImplementation = (string path, bool throwExceptionIfNotFound, ResourceProvider resourceProvider) =>
		{
			Stream stream = getStream(resourceProvider, path, throwExceptionIfNotFound);
			var returnValue = stream == null ? null : ParseStreamDictionary(stream);
			if (throwExceptionIfNotFound && returnValue == null)
			{
				throw new IOException("Found a stream at " + path + ", but could not parse to a DictionaryAttribute.");
			}
			return returnValue;
		};
		
		private static Func<string, bool, ResourceProvider, ArrayAttribute> ParseResourceFileArrayImplementation = (string path, bool throwExceptionIfNotFound, ResourceProvider resourceProvider) =>
		{
			Stream stream = getStream(resourceProvider, path, throwExceptionIfNotFound);
			var returnValue = stream == null ? null : ParseStreamArray(stream);
			if (throwExceptionIfNotFound && returnValue == null)
			{
				throw new IOException("Found a stream at " + path + ", but could not parse to an ArrayAttribute.");
			}
			return returnValue;
		};
		
		public static TAttribute ParseResourceFile<TAttribute>(
			string path, 
			bool throwExceptionIfNotFound,
			ResourceProvider resourceProvider,
			 Func<string, bool, ResourceProvider, TAttribute> parseImplementation,
			 Dictionary<string, TAttribute> cache)
		{
			TAttribute returnValue = default(TAttribute);

			NamedLock theLock = _NamedLock;
			// The outer lock is held across the cache check and the parse, while _CacheLock is
			// held only briefly, so cache lookups for other paths are not held up by a parse.
			lock (theLock.NamedObject(path))
			{
				lock (_CacheLock)
				{
					if (cache.ContainsKey(path))
					{
						returnValue = cache[path];
					}
				}
				// A cached null counts as a miss, so a resource that was not found is looked up
				// again on every call, and null is stored again.
				if (returnValue == null)
				{
					returnValue = parseImplementation(path, throwExceptionIfNotFound, resourceProvider);
					lock (_CacheLock)
					{
						cache[path] = returnValue;
					}
				}
			}
			return returnValue;
		}
		
		public static DictionaryAttribute ParseResourceFileDictionary(string path, bool throwExceptionIfNotFound, ResourceProvider resourceProvider)
		{
			var parseImplementation = ParseResourceFileDictionaryImplementation;
			var cache = DictionaryCache;
			DictionaryAttribute returnValue = ParseResourceFile(
				path: path,
				throwExceptionIfNotFound: throwExceptionIfNotFound,
				resourceProvider: resourceProvider,
				parseImplementation: parseImplementation,
				cache: cache);
			return returnValue;
		}
		
		public static ArrayAttribute ParseResourceFileArray(string path, bool throwExceptionIfNotFound, ResourceProvider resourceProvider)
		{
			var parseImplementation = ParseResourceFileArrayImplementation;
			var cache = ArrayCache;
			ArrayAttribute returnValue = ParseResourceFile(
				path: path,
				throwExceptionIfNotFound: throwExceptionIfNotFound,
				resourceProvider: resourceProvider,
				parseImplementation: parseImplementation,
				cache: cache);
			return returnValue;
		}
		/// <summary>
		/// Only the first array child of the root plist element is read; any later siblings are
		/// ignored.
		/// </summary>
		private static ArrayAttribute ParseStreamArray(Stream stream)
		{
			var document = XDocument.Load(stream);
			var plist = document.Element("plist");
			var array = plist.Element("array");
			var elements = array.Elements();
			var arrayAttribute = ParseArray(elements);
			return arrayAttribute;
		}
		private static DictionaryAttribute ParseStreamDictionary(Stream stream)
		{
			var document = XDocument.Load(stream);
			var plist = document.Element("plist");
			var dict = plist.Element("dict");
			var elements = dict.Elements();
			var dictionaryAttribute = ParseDictionary(elements);
			return dictionaryAttribute;
		}
		/// <summary>
		/// A null path throws even when throwExceptionIfNotFound is false; a missing stream gives
		/// null unless that flag is set.
		/// </summary>
		private static Stream getStream(ResourceProvider provider, string path, bool throwExceptionIfNotFound)
		{
			if (path == null)
			{
				throw new IOException("Path is null!");
			}
			Stream resultStream = provider.GetStream(path, offerBuildNamedResource: false);
			if (throwExceptionIfNotFound && resultStream == null)
			{
				throw new IOException("No stream found at "+path);
			}
			return resultStream;
		}
		
		/// <summary>
		/// Values are added in document order, so the i-th child element becomes the i-th entry.
		/// </summary>
		private static ArrayAttribute ParseArray(IEnumerable<XElement> elements)
		{
			var elementList = new List<GenericAttribute>();
			foreach (var element in elements)
			{
				var value = ParseValue(element);
				elementList.Add(value);
			}
			var returnValue = new ArrayAttribute(elementList);
			return returnValue;
		}
		
		/// <summary>
		/// Children alternate key and value: the text of the first element of each pair is the key,
		/// whatever its element name, and the next element is parsed as its value. A repeated key
		/// keeps the later value, and a trailing key with no value is dropped. Example: key a,
		/// string x, key b, true gives a mapped to x and b mapped to true.
		/// </summary>
		private static DictionaryAttribute ParseDictionary(IEnumerable<XElement> elements)
		{
			var entryDictionary = new Dictionary<string, GenericAttribute>();
			string key = null;
			foreach (var element in elements)
			{
				if (key == null)
				{
					key = element.Value;
				}
				else
				{
					var value = ParseValue(element);
					entryDictionary[key] = value;
					key = null;
				}
			}
			var returnValue = new DictionaryAttribute(entryDictionary);
			return returnValue;
		}
		
		/// <summary>
		/// Chooses the attribute type by element name; array and dict recurse through ParseArray
		/// and ParseDictionary.
		/// </summary>
		private static GenericAttribute ParseValue(XElement e)
		{
			GenericAttribute returnValue;
			switch (e.Name.ToString())
			{
				case "string":
					returnValue = new StringAttribute(e.Value);
					break;
				case "integer":
					returnValue = new StringAttribute(e.Value);
					break;
				case "real":
					// Plist reals always use a dot, so the value is parsed with the invariant culture.
					double d = double.Parse(e.Value, CultureInfo.InvariantCulture);
					returnValue = new DoubleAttribute(d);
					break;
				case "true":
					returnValue = new BooleanAttribute(true);
					break;
				case "false":
					returnValue = new BooleanAttribute(false);
					break;
				case "array":
					var arrayElements = e.Elements();
					returnValue = ParseArray(arrayElements);
					break;
				case "dict":
					var dictElements = e.Elements();
					returnValue = ParseDictionary(dictElements);
					break;
				// Any other element name, such as date or data, throws here and aborts the parse
				// of the whole file, so nothing is cached for it.
				default:
					throw new ArgumentException("Unknown Plist node");
			}
			return returnValue;
		}
	}
}
