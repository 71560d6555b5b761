/*
 * Forwards trigger-enter events on this collider to the assigned parent obstacle's OnTriggerEnter.
 */
using UnityEngine;

namespace InfiniteRunner.InfiniteObjects
{
public class MovingObstacleTrigger : MonoBehaviour {

    public MovingObstacleObject parent;

	public void OnTriggerEnter(Collider other) {
        parent.OnTriggerEnter(other);    
    }
}
}
