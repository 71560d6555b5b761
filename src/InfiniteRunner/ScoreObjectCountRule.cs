/*
 * Decides whether an object may spawn, using an InfiniteObjectHistory handed over in Init, by how
 * far back a target object last spawned in spawn count and distance. It also gives how much that
 * target shifts the spawn probability. Init must be called before either check. Each check picks
 * the scene or the other distance total by whether the type it passes is Scene.
 */
using UnityEngine;
using System;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner
{
	namespace InfiniteGenerator
	{
		[Serializable]
		public class ScoreObjectCountRule
		{
			public bool minDistanceSameObjectType;
			
			public int minDistance;
			
			public int minObjectSeparation;
			
			public bool forceOccurance;
			
			public DistanceValue probability;
			
			private InfiniteObjectHistory infiniteObjectHistory;
			
			public ScoreObjectCountRule(int md, bool mdsot, int mos, DistanceValue p, bool fo)
			{
				minDistance = md;
				minDistanceSameObjectType = mdsot;
				minObjectSeparation = mos;
				probability = p;
				forceOccurance = fo;
			}
			
			public void Init(InfiniteObjectHistory objectHistory)
			{
				infiniteObjectHistory = objectHistory;
			}
			
			public bool CanSpawnObject(float distance, ObjectType thisObjectType, int targetObjectIndex, ObjectType targetObjectType)
			{
				// Outside the distance range of probability the rule does not apply, so spawning
				// is allowed.
				if(!probability.WithinDistance(distance))
				{
					return true;
				}
				
				float totalDistance = infiniteObjectHistory.GetTotalDistance(thisObjectType == ObjectType.Scene);
				
				if(minDistanceSameObjectType)
				{
					float lastObjectTypeSpawnDistance = infiniteObjectHistory.GetLastObjectTypeSpawnDistance(thisObjectType);
					// E.g. minDistance 50, total 120, last spawn of this type at 80: a gap of 40
					// blocks the spawn, and a gap of exactly 50 blocks it too.
					if(totalDistance - lastObjectTypeSpawnDistance <= minDistance)
					{
						return false;
					}
				}
				
				// An index of -1 means no target, and a target never spawned has spawn index -1;
				// either way only the same-type check above applies.
				if(targetObjectIndex == -1)
				{
					return true;
				}
				
				int targetSpawnIndex = infiniteObjectHistory.GetObjectSpawnIndex(targetObjectIndex);
				
				if(targetSpawnIndex == -1)
				{
					return true;
				}
				
				int lastObjectTypeSpawnIndex = infiniteObjectHistory.GetObjectTypeSpawnIndex(targetObjectType);
				// The target must be at least minObjectSeparation spawns back and at least
				// minDistance behind in distance.
				if(lastObjectTypeSpawnIndex - targetSpawnIndex < minObjectSeparation)
				{
					return false;
				}
				
				float targetSpawnDistance = infiniteObjectHistory.GetSpawnDistance(targetObjectIndex);
				if(totalDistance - targetSpawnDistance < minDistance)
				{
					return false;
				}
				
				return true;
			}
			
			public float ProbabilityAdjustment(float distance, int targetObjectIndex, ObjectType targetObjectType)
			{
				// A return of -1 means this rule adds no adjustment: the target never spawned, or
				// it lies beyond the separation or distance window, with a zero limit turning that
				// check off. Inside the window a forced rule returns float.MaxValue, otherwise the
				// probability value at distance.
				int targetSpawnIndex = infiniteObjectHistory.GetObjectSpawnIndex(targetObjectIndex);
				
				if(targetSpawnIndex == -1)
				{
					return -1;
				}
				
				int lastObjectTypeSpawnIndex = infiniteObjectHistory.GetObjectTypeSpawnIndex(targetObjectType);
				if(minObjectSeparation != 0 && lastObjectTypeSpawnIndex - targetSpawnIndex > minObjectSeparation)
				{
					return -1;
				}
				
				float totalDistance = infiniteObjectHistory.GetTotalDistance(targetObjectType == ObjectType.Scene);
				float targetSpawnDistance = infiniteObjectHistory.GetSpawnDistance(targetObjectIndex);
				
				if(minDistance != 0 && totalDistance - targetSpawnDistance > minDistance)
				{
					return -1;
				}
				
				if(forceOccurance)
				{
					return float.MaxValue;
				}
				
				return probability.GetValue(distance);
			}
		}
	}
}
