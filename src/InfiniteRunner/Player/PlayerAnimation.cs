using UnityEngine;

namespace InfiniteRunner.Player
{
	public class PlayerAnimation : MonoBehaviour
	{
	}
}
