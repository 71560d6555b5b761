/*
 * Collects a coin when a collider on the layer named Coin enters this trigger.
 */
using UnityEngine;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.Player {
  public class CoinMagnetTrigger : MonoBehaviour {
    public void OnTriggerEnter(Collider other) {
      if(other.gameObject.layer == LayerMask.NameToLayer("Coin")) {
        other.GetComponent<CoinObject>().CollectCoin();
      }
    }
  }
}
