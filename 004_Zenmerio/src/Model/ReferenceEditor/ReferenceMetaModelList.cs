/*
 * Holds the package metadata list read from the store and re-sorts it with
 * ReferenceMetaModelComparer after every add, so the list stays in comparer order.
 */
using System;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Resources;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Zenmerio.Model.ReferenceEditor
{
	[JsonObject(IsReference = true, ItemTypeNameHandling = TypeNameHandling.Auto)]
	public class ReferenceMetaModelList
	{
		[JsonProperty]
		public List<ReferenceMetaModel> MathRefs
		{
			get
			{
				// Created on first read, so callers and Add never see a null list.
				if (_MathRefs == null)
				{
					_MathRefs = new List<ReferenceMetaModel>();
				}
				return _MathRefs;
			}
		}

		public bool Add(ReferenceMetaModel model, bool discardOldVersion = true)
		{
			var list = MathRefs;
			// With discardOldVersion, the add is refused and returns false when two or more
			// entries already share the id. A single match is removed and replaced. Example: one
			// entry with id X is dropped, the new X is appended and the call returns true.
			if (discardOldVersion)
			{
				var id = model.Id;
				var matchingIdCount = list.Count(m => m.Id == id);
				if (matchingIdCount > 1)
				{
					return false;
				}
				for (int i =list.Count - 1; i >= 0; i--)
				{
					var metaAtIndex = list[i];
					if (metaAtIndex.Id == id)
					{
						list.Remove(metaAtIndex);
					}
				}
			}
			list.Add(model);
			SortModels();
			return true;
		}

		public void SortModels()
		{
			IComparer<ReferenceMetaModel> comparer = new ReferenceMetaModelComparer();
			MathRefs.Sort(comparer);
		}

		private List<ReferenceMetaModel> _MathRefs
		{
			get;
			set;
		}
	}
}
