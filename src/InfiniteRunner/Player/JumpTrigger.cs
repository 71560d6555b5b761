using UnityEngine;

namespace InfiniteRunner.Player {
// Requires the jump trigger to have a box collider and a rigidbody
  [RequireComponent(typeof(BoxCollider))]
  [RequireComponent(typeof(Rigidbody))]
  public class JumpTrigger : MonoBehaviour {
    /// <summary>
    /// Unity reports trigger contacts only when a rigidbody is involved, so this trigger requires
    /// one.
    /// </summary>
    public void OnTriggerEnter(Collider other) {
	    // If the colliding object is the player
      if(other.gameObject.layer == LayerMask.NameToLayer("Player")) {
		    // Make the player jump
        PlayerController.instance.Jump(true);
      }
    }
  }
}
