using UnityEngine;
using System.Collections.Generic;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.InfiniteGenerator
{
	/// <summary>
	/// Where a collidable may appear, on its prefab next to the AppearanceProbability. The
	/// ScoreObjectCountRules count this object itself: its index among the generator's collidables
	/// and its type.
	/// </summary>
	public class CollidableAppearanceRules : MonoBehaviour
	{
		/// <summary>
		/// The sections the object may appear in; empty for every section.
		/// </summary>
		public List<int> sections = new List<int>();

		/// <summary>
		/// Each one can refuse the object (see ScoreObjectCountRule.CanSpawnObject).
		/// </summary>
		public List<ScoreObjectCountRule> avoidRules = new List<ScoreObjectCountRule>();

		/// <summary>
		/// The first one that applies replaces the object's appearance probability (see
		/// ScoreObjectCountRule.ProbabilityAdjustment).
		/// </summary>
		public List<ScoreObjectCountRule> probabilityRules = new List<ScoreObjectCountRule>();

		private SectionList sectionList;
		private int objectIndex;
		private ObjectType objectType;

		/// <summary>
		/// Called by the generator with the object's index among its collidables and its type.
		/// </summary>
		public void Init(int index, ObjectType type)
		{
			objectIndex = index;
			objectType = type;
			Init();
		}

		public virtual void Init()
		{
			sectionList = new SectionList(sections);
			foreach (ScoreObjectCountRule rule in avoidRules)
			{
				rule.Init(InfiniteObjectHistory.instance);
			}
			foreach (ScoreObjectCountRule rule in probabilityRules)
			{
				rule.Init(InfiniteObjectHistory.instance);
			}
		}

		public virtual bool CanSpawnObject(float distance, ObjectSpawnData spawnData)
		{
			if (sectionList.Count() > 0 && !sectionList.ContainsSection(spawnData.section))
			{
				return false;
			}
			foreach (ScoreObjectCountRule rule in avoidRules)
			{
				if (!rule.CanSpawnObject(distance, objectType, objectIndex, objectType))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// -1 when no probability rule applies.
		/// </summary>
		public float ProbabilityAdjustment(float distance)
		{
			foreach (ScoreObjectCountRule rule in probabilityRules)
			{
				float probability = rule.ProbabilityAdjustment(distance, objectIndex, objectType);
				if (probability != -1)
				{
					return probability;
				}
			}
			return -1;
		}
	}
}
