/*
 * One row of a subject tree: display text, an id and an action. They are serialized in the order
 * Text, Id, RowAction, with the action written as its enum name rather than a number.
 */
using Zenmerio.Common.Contexts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenmerio.Model.Export
{
    [JsonObject(MemberSerialization.OptOut, IsReference = false, ItemTypeNameHandling = TypeNameHandling.Auto)]
    public class ExportSubjectRowModel 
    {
        /// <summary>
        /// Returns a new StringEnumConverter on each call, the same converter type that RowAction
        /// uses through its attribute.
        /// </summary>
        public static StringEnumConverter PreserveStringEnumConverter()
        {
            return new StringEnumConverter();
        }

        /// <summary>
        /// Json.NET can build rows through this constructor by matching the parameter names text,
        /// id and rowAction to the properties.
        /// </summary>
        public ExportSubjectRowModel(string text, string id, SubjectAction rowAction = SubjectAction.Default)
        {
            Text = text;
            Id = id;
            RowAction = rowAction;
        }

        [JsonProperty(Order = 10)]
        public string Text
        {
            get;
            set;
        }		

		[JsonProperty(Order = 20)]
		public string Id
		{
			get;
			set;
		}

		[JsonProperty(Order = 30)]
        [JsonConverter(typeof (StringEnumConverter))]
        public SubjectAction RowAction
        {
            get;
            set;
        }
    }
}
