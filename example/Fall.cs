// Stands in for the engine's standard movement script, which is no part of the game.
using UnityEngine;

/// <summary>
/// Once the world is loaded, and while no menu is open, the player falls steadily onto the ground.
/// </summary>
public class Fall : MonoBehaviour
{
	void Update()
	{
		if(PlayerIO.currentPlayerIO.Loaded && Screen.lockCursor)
			GetComponent<CharacterController>().Move(new Vector3(0, -50 * Time.deltaTime, 0));
	}
}
