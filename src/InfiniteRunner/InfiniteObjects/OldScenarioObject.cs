/*
 * Records each child's local position when the platform is initialized and puts every child back
 * at those positions on resetScenario, so a reused scenario piece starts from its saved layout.
 */
using UnityEngine;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;

namespace InfiniteRunner.InfiniteObjects
{
    /// <summary>
    /// Moves all its children back to their original positions when reset.
    /// </summary>
    public class oldScenarioObject : PlatformObject
    {
        private Vector3[] objectPositions;
        
        #region PlatformObject overrides
        public override void Init()
        {
            base.Init();
            objectPositions = new Vector3[transform.childCount];
            for(int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                objectPositions[i] = child.localPosition;
            }
        }

        public void resetScenario()
        {
            // If Init has not run yet, the current child positions are captured here so the
            // restore loop has data to read.
            if (objectPositions == null)
            {
                objectPositions = new Vector3[transform.childCount];
                for (int i = 0; i < transform.childCount; i++)
                {
                    Transform child = transform.GetChild(i);
                    objectPositions[i] = child.localPosition;
                }
            }

            // Children are matched to saved positions by index, so child order and count must be
            // the same as when they were captured.
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                child.localPosition = objectPositions[i];
            }
        }
        #endregion
    }
}
