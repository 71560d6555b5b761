using UnityEngine;
using InfiniteRunner.Game;

namespace InfiniteRunner.Player
{
	/// <summary>A volume on the track that shows a tutorial prompt when the rider enters it in a tutorial run.</summary>
	[RequireComponent(typeof(BoxCollider))]
	public class TutorialTrigger : MonoBehaviour
	{
		public TutorialStep tutorialStep;

		public void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.layer == LayerMask.NameToLayer("Player") && GameManager.instance.showTutorial)
			{
				GameManager.instance.setTutorialStep(tutorialStep);
			}
		}
	}
}
