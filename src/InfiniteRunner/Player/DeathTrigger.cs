using UnityEngine;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.Player {

// Requires the death trigger to have a box collider
  [RequireComponent(typeof(BoxCollider))]
  public class DeathTrigger : MonoBehaviour {
    /// <summary>
    /// Only colliders on the Player layer end the run; every other entry is ignored.
    /// </summary>
    public void OnTriggerEnter(Collider other) {
	  // If the colliding object is the player
      if(other.gameObject.layer == LayerMask.NameToLayer("Player")) {
        // Run the GameOver function for a wall collision
        GameManager.instance.GameOver(GameOverType.Wall, true);
      }
    }
  }
}
