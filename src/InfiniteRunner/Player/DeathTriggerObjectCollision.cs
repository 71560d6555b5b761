using UnityEngine;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.Player {

// Requires the death trigger to have a box collider
  [RequireComponent(typeof(BoxCollider))]
  public class DeathTriggerObjectCollision : MonoBehaviour {
    public void OnTriggerEnter(Collider other) {
      // If the colliding object is the player
      if(other.gameObject.layer == LayerMask.NameToLayer("Player")) {
        // The obstacle is looked up on this object or a parent. The contact point is the player's
        // bounds point nearest this trigger.
        GameManager.instance.ObstacleCollision(GetComponentInParent<ObstacleObject>(), other.ClosestPointOnBounds(transform.position));
      }
    }
  }
}
