/*
 * Gives a distance-dependent appearance chance from two DistanceValueList fields, which Init must
 * prepare before GetProbability is used.
 */
using UnityEngine;
using System;

namespace InfiniteRunner
{
	namespace InfiniteGenerator
	{
		public class AppearanceProbability : MonoBehaviour 
		{
			public DistanceValueList occurProbabilities;
			
			public DistanceValueList noOccurProbabilities;
			
			public void Init()
			{
				occurProbabilities.Init ();
				noOccurProbabilities.Init ();
			}
			
			public float GetProbability(float distance)
			{
				if(noOccurProbabilities.Count() > 0)
				{
					float noOccurProbability = noOccurProbabilities.GetValue(distance);
					// A roll below the no-occur value vetoes appearance; e.g. 0.25 gives zero a
					// quarter of the time.
					if(UnityEngine.Random.value < noOccurProbability)
					{
						return 0.0f;
					}
				}
				
				return occurProbabilities.GetValue(distance);
			}
			
		}
	}
}
