/*
 * Holds a start time and a duration, both set to zero on construction.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
	public class CoroutineData
	{
		public float startTime;
		public float duration;
		public CoroutineData(){
			startTime = 0.0f;
			duration = 0.0f;
		}
		
		public void CalculateNewDuration(){
		}
	}
}
