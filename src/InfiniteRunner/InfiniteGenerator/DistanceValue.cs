using UnityEngine;
using System.Collections.Generic;

namespace InfiniteRunner.InfiniteGenerator
{
	/// <summary>
	/// A value that goes from startValue at startDistance to endValue at endDistance.
	/// </summary>
	[System.Serializable]
	public class DistanceValue
	{
		public float startDistance;
		public float startValue;
		public float endDistance;
		public float endValue;

		public bool WithinDistance(float distance)
		{
			return distance >= startDistance && distance <= endDistance;
		}

		/// <summary>
		/// Interpolated within the range, startValue before it and endValue past it.
		/// </summary>
		public float GetValue(float distance)
		{
			if (endDistance <= startDistance)
			{
				return startValue;
			}
			return Mathf.Lerp(startValue, endValue, (distance - startDistance) / (endDistance - startDistance));
		}
	}

	/// <summary>
	/// Distance values one after another: at a distance the last one that has started counts.
	/// </summary>
	[System.Serializable]
	public class DistanceValueList
	{
		public List<DistanceValue> values = new List<DistanceValue>();

		/// <summary>
		/// Sorts the values by their start distance.
		/// </summary>
		public void Init()
		{
			values.Sort((a, b) => a.startDistance.CompareTo(b.startDistance));
		}

		public int Count()
		{
			return values.Count;
		}

		/// <summary>
		/// 0 before the first value starts.
		/// </summary>
		public float GetValue(float distance)
		{
			float value = 0;
			foreach (DistanceValue distanceValue in values)
			{
				if (distanceValue.startDistance <= distance)
				{
					value = distanceValue.GetValue(distance);
				}
			}
			return value;
		}
	}
}
