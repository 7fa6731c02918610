/*
 * Pairs a downloaded package's metadata with its root subject tree as one IContextSource, so both
 * travel together wherever a context source is accepted.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Model.ReferenceEditor;
using Zenmerio.Model.Export;

namespace Zenmerio.Calculator.Core
{
	public class DownloadedReferenceContextSource : IContextSource
	{
		public ReferenceMetaModel Meta
		{
			get;
			set;
		}

        public ExportSubjectModel Subject
        {
            get;
            set;
        }

		public DownloadedReferenceContextSource(ReferenceMetaModel meta, ExportSubjectModel subject)
		{
			this.Meta = meta;
			this.Subject = subject;
		}
	}
}
