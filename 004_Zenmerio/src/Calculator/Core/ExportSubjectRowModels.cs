/*
 * Builds the placeholder row shown when a subject file cannot be read: an error message as its
 * text, no id and the default action.
 */
using Zenmerio.Calculator.ReferenceResources;
using Zenmerio.Common;
using Zenmerio.Model.ReferenceEditor;
using Zenmerio.Model.Export;

namespace Zenmerio.Calculator.Core
{
	public static class ExportSubjectRowModels
	{
		public static ExportSubjectRowModel DamagedOrMissing()
		{
			return new ExportSubjectRowModel("File damaged or missing. To fix, try deleting and re-downloading.", null, SubjectAction.Default);
		}
	}
}
