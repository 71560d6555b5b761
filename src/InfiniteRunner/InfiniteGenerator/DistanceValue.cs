
namespace InfiniteRunner.InfiniteGenerator
{
	[System.Serializable]
	public class DistanceValue
	{
		public bool WithinDistance(float distance) { throw new System.NotImplementedException(); }
		public float GetValue(float distance) { throw new System.NotImplementedException(); }
	}

	[System.Serializable]
	public class DistanceValueList
	{
		public void Init() { throw new System.NotImplementedException(); }
		public int Count() { throw new System.NotImplementedException(); }
		public float GetValue(float distance) { throw new System.NotImplementedException(); }
	}
}
