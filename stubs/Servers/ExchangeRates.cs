// Stands in for the daily euro reference rates the unit converter downloads (001
// InternetExchangeRateUpdates: https://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml), which
// cannot be had here. It reads a rates file, one "CURRENCY RATE" pair a line (units of the currency
// per euro; '#' starts a comment), at each request and answers the daily XML: a Cube dated the
// file's day holding a Cube with currency and rate for each pair.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Servers
{
	public sealed class ExchangeRates : LoopbackServer
	{
		public const string DailyPath = "/stats/eurofxref/eurofxref-daily.xml";

		static readonly XNamespace Gesmes = "http://www.gesmes.org/xml/2002-08-01";
		static readonly XNamespace Rates = "http://www.ecb.int/vocabulary/2002-08-01/eurofxref";

		readonly string _RatesFile;

		public ExchangeRates (string ratesFile, int port = 0) : base (port)
		{
			_RatesFile = ratesFile;
		}

		protected override Answer Get (string path)
		{
			if (path != DailyPath)
				return Answer.NotFound ();
			var day = File.GetLastWriteTime (_RatesFile).ToString ("yyyy-MM-dd", CultureInfo.InvariantCulture);
			var cubes = File.ReadAllLines (_RatesFile)
				.Select (line => line.Split ('#') [0].Split ((char [])null, StringSplitOptions.RemoveEmptyEntries))
				.Where (pair => pair.Length == 2)
				.Select (pair => new XElement (Rates + "Cube", new XAttribute ("currency", pair [0]), new XAttribute ("rate", pair [1])));
			var document = new XDocument (
				new XElement (Gesmes + "Envelope",
					new XAttribute (XNamespace.Xmlns + "gesmes", Gesmes), new XAttribute ("xmlns", Rates),
					new XElement (Gesmes + "subject", "Reference rates"),
					new XElement (Rates + "Cube", new XElement (Rates + "Cube", new XAttribute ("time", day), cubes))));
			return new Answer { ContentType = "text/xml", Body = Encoding.UTF8.GetBytes (document.ToString ()) };
		}
	}
}
