/*
 * Wraps a list of section numbers in a set for constant-time lookups; duplicates collapse, so
 * Count can be smaller than the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace InfiniteRunner.InfiniteObjects
{
	public class SectionList
	{
		public HashSet<int> sections;

		public SectionList(List<int> sectionArray)
		{
			this.sections = new HashSet<int>();
			for (int i = 0; i < sectionArray.Count; i++)
			{
				this.sections.Add(sectionArray[i]);
			}
		}

		public bool ContainsSection(int section)
		{
			return this.sections.Contains(section);
		}

		public int Count()
		{
			return this.sections.Count;
		}
	}
}
