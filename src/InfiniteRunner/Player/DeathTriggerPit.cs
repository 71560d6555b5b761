using UnityEngine;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.Player {

// Requires the death trigger to have a box collider
  [RequireComponent(typeof(BoxCollider))]
  public class DeathTriggerPit : MonoBehaviour {
    /// <summary>
    /// Only the player ends the run here. Pit is passed so the manager treats it as a fall.
    /// </summary>
    public void OnTriggerEnter(Collider other) {
      // If the colliding object is the player
      if(other.gameObject.layer == LayerMask.NameToLayer("Player")) {
        // Run the GameOver function for a fall down the pit
        GameManager.instance.GameOver(GameOverType.Pit, true);
      }
    }
  }
}
