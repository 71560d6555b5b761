using UnityEngine;

namespace InfiniteRunner.Player
{
	public enum SlotPosition { Left, Center, Right }

	public class PlayerController : MonoBehaviour
	{
		public static PlayerController instance;

		public SlotPosition GetCurrentSlotPosition() { throw new System.NotImplementedException(); }
		public float getPlayerSpeed() { throw new System.NotImplementedException(); }
		public void Jump(bool fromTrigger) { throw new System.NotImplementedException(); }
		public void InBlockTurnTrigger(bool inTrigger) { throw new System.NotImplementedException(); }
		public void ShieldHit() { throw new System.NotImplementedException(); }
	}
}
