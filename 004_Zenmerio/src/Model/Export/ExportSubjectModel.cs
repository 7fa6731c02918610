/*
 * Root node of a subject tree that serializes to JSON. The constructor starts with an empty
 * Children list so rows can be added right away.
 */
using Zenmerio.Common.Contexts;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenmerio.Model.Export
{
    [JsonObject(MemberSerialization.OptOut, IsReference = false)]
    public class ExportSubjectModel : IContextSource
    {
        public ExportSubjectModel()
        {
            Children = new List<ExportSubjectRowModel>();
        }

        [JsonProperty(Order = 20)]
        public List<ExportSubjectRowModel> Children
        {
            get;
            set;
        }
    }
}
