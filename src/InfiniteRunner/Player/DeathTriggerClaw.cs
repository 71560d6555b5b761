using UnityEngine;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.Player {

  // Requires the death trigger to have a box collider
  [RequireComponent (typeof(BoxCollider))]
  public class DeathTriggerClaw : MonoBehaviour {
    // check which pair of arm are attached to this trigger
    public int clawPosition;
    // points to the spiderDigger object so the claw can order it to snap back the arm
    public GameObject spiderDigger;
	
    public void OnTriggerEnter(Collider other) {
      // if colliding object is the player, GameOver
      if (other.gameObject.layer == LayerMask.NameToLayer ("Player")) {
        // A claw hit ends the run as a pit death. clawPosition and spiderDigger are only read when
        // a player bullet strikes the claw.
        GameManager.instance.GameOver (GameOverType.Pit, true);
      }
    }
  }
}
