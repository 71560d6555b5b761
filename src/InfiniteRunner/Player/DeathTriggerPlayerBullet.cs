/*
 * Handles a player bullet's trigger contacts. The bullet passes through objects on the Player,
 * CoinMagnet and GUI layers, tutorial triggers, coins and power-ups. Anything else spawns an
 * explosion and destroys the bullet. Before that, destructible obstacles and enemies are told they
 * were attacked. A claw hit passes the claw's position and this bullet's power to its spider
 * digger.
 */
using UnityEngine;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.Player
{
  [RequireComponent (typeof(BoxCollider))]
  public class DeathTriggerPlayerBullet : MonoBehaviour {

    /// <summary>
    /// Damage passed to the spider digger's armHit when this bullet strikes a claw; other targets
    /// ignore it.
    /// </summary>
    public float power = 0.2f;
    public GameObject explosion;  
    private int guilayer;
    private int playerLayer;
    private int coinMagnetLayer;
    // Use this for initialization
    public void Start () {
      // Layer indices are resolved once here, so OnTriggerEnter compares integers instead of
      // looking names up on each contact.
      playerLayer = LayerMask.NameToLayer("Player");
      coinMagnetLayer = LayerMask.NameToLayer("CoinMagnet");
      guilayer = LayerMask.NameToLayer("GUI");
    }

    public void OnTriggerEnter(Collider other) {

      if (other.gameObject.layer == playerLayer) {

      }
      else if (other.gameObject.layer == coinMagnetLayer) {

      }
      else if (other.gameObject.layer == guilayer) {

      }
      else if (other.gameObject.GetComponent<TutorialTrigger>() != null) {
        
      }
      else {
        // Checks run in order: obstacle, enemy, claw, coin, power-up. The first match decides, and
        // a non-destructible obstacle falls through to the later checks.
        ObstacleObject obstacle = other.GetComponent <ObstacleObject> ();
        if(obstacle != null && obstacle.isDestructible) {
          obstacle.ObstacleAttacked ();
          Instantiate (explosion, transform.position, Quaternion.identity);
          Destroy (this.gameObject);
        }
        else {
          EnemyObstacleObject enemy = other.GetComponent <EnemyObstacleObject> ();
          if(enemy != null && enemy.isDestructible) {
            enemy.ObstacleAttacked ();
            Instantiate (explosion, transform.position, Quaternion.identity);
            Destroy (this.gameObject);
          }
          else {
            DeathTriggerClaw claw = other.GetComponent <DeathTriggerClaw> ();
            if(claw != null) {
              Instantiate (explosion, transform.position, Quaternion.identity);
              claw.spiderDigger.GetComponent <SpiderDiggerObstacleObject>().armHit (claw.clawPosition, power);
              Destroy (this.gameObject);
            }
            else {
              CoinObject coin = other.GetComponent <CoinObject> ();
              if (coin != null) {

              }
              else {
                PowerUpObject powerUp = other.GetComponent <PowerUpObject> ();
                if (powerUp != null) {

                }
                else {
                  // Any other contact stops the bullet with an explosion, for example a
                  // non-destructible obstacle with none of the other components.
                  Instantiate (explosion, transform.position, Quaternion.identity);
                  Destroy (this.gameObject);
                }
              }
            }
          }
        }
      }
    }
  }
}
