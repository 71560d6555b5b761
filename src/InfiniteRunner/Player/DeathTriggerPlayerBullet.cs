using UnityEngine;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.Player
{
  [RequireComponent (typeof(BoxCollider))]
  public class DeathTriggerPlayerBullet : MonoBehaviour {

    public float power = 0.2f;
    public GameObject explosion;  
    private int guilayer;
    private int playerLayer;
    private int coinLayer;
    // Use this for initialization
    public void Start () {
      // Layer indices are cached once so that each trigger entry compares plain integers.
      playerLayer = LayerMask.NameToLayer("Player");
      coinLayer = LayerMask.NameToLayer("CoinMagnet");
      guilayer = LayerMask.NameToLayer("GUI");
    }

    public void OnTriggerEnter(Collider other) {

      // Player, coin magnet, GUI and tutorial colliders leave the bullet flying untouched.
      if (other.gameObject.layer == playerLayer) {

      }
      else if (other.gameObject.layer == coinLayer) {

      }
      else if (other.gameObject.layer == guilayer) {

      }
      else if (other.gameObject.GetComponent<TutorialTrigger>() != null) {
        
      }
      else {
        // A destructible obstacle takes the hit and the bullet explodes. Non-destructible ones
        // fall through to the later checks.
        ObstacleObject cast = other.GetComponent <ObstacleObject> ();
        if(cast != null && cast.isDestructible) {
          cast.ObstacleAttacked ();
          Instantiate (explosion, transform.position, Quaternion.identity);
          Destroy (this.gameObject);
        }
        else {
          EnemyObstacleObject castE = other.GetComponent <EnemyObstacleObject> ();
          if(castE != null && castE.isDestructible) {
            castE.ObstacleAttacked ();
            Instantiate (explosion, transform.position, Quaternion.identity);
            Destroy (this.gameObject);
          }
          else {
            DeathTriggerClaw castC = other.GetComponent <DeathTriggerClaw> ();
            if(castC != null) {
              Instantiate (explosion, transform.position, Quaternion.identity);
              // The hit goes to the spider digger with this claw's arm position and the bullet's
              // power.
              castC.spiderDigger.GetComponent <SpiderDiggerObstacleObject>().armHit (castC.clawPosition, power);
              Destroy (this.gameObject);
            }
            else {
              // Coins and power-ups are passed through. Anything else still unmatched, including
              // non-destructible obstacles, explodes the bullet.
              CoinObject castCoin = other.GetComponent <CoinObject> ();
              if (castCoin != null) {

              }
              else {
                PowerUpObject castPower = other.GetComponent <PowerUpObject> ();
                if (castPower != null) {

                }
                else {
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
