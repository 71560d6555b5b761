/*
 * Tells PlayerController through InBlockTurnTrigger when a Player-layer collider enters this box
 * trigger (true) or leaves it (false).
 */
using UnityEngine;

namespace InfiniteRunner.Player {
[RequireComponent(typeof(BoxCollider))]
public class BlockTurnTrigger : MonoBehaviour {
	
	
	// Use this for initialization
	public void Start () {
	
	}
	
	public void OnTriggerEnter(Collider other) {
		if(other.gameObject.layer == LayerMask.NameToLayer("Player")) {
			PlayerController.instance.InBlockTurnTrigger(true);
		}
	}
	
	public void OnTriggerExit(Collider other) {
		if(other.gameObject.layer == LayerMask.NameToLayer("Player")) {
			PlayerController.instance.InBlockTurnTrigger(false);
		}
	}
	
}
}
