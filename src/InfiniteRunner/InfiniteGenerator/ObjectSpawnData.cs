/*
 * A mutable struct of spawn parameters; because it is a value type, each assignment or argument
 * passes a copy.
 */
namespace InfiniteRunner.InfiniteGenerator
{
	public struct ObjectSpawnData{
		public float largestScene;
		public bool useWidthBuffer;
		public int slotPositions;
        public int section;
        public bool sectionTransition;
        public int prevSection;
        public bool turnSpawned;
        public int scenarioSection;
	}
}
