using UnityEngine;

namespace InfiniteRunner.Player
{
	public class TutorialTrigger : MonoBehaviour
	{
	}
}
