using UnityEngine;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.Player
{

// Requires the death trigger to have a box collider
  [RequireComponent(typeof(BoxCollider))]
  public class DeathTriggerEnemyBullet : MonoBehaviour {
    
    public void OnTriggerEnter(Collider other) {
      // If the colliding object is the player
      if(other.gameObject.layer == LayerMask.NameToLayer("Player")) {
        
        // While the shield power-up runs, the shield takes the hit and this bullet is destroyed.
        if(PowerUpManager.instance.GetActivePowerUpTimed() == (int)PowerUpTypes.Shield) {
          PlayerController.instance.ShieldHit();
          Destroy(this.gameObject);
        }
        else {
          // With any other timed power-up active, the bullet ends the run.
          GameManager.instance.GameOver(GameOverType.Bullet, true);
        }
      }
    }
  }
}
