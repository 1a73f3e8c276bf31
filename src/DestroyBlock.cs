using UnityEngine;

/// <summary>
/// Shows on the selection frame how far the block in it is broken. Stage 0 is the frame without
/// cracks, the last stage the block at the point of breaking.
/// </summary>
public class DestroyBlock : MonoBehaviour {
	public Texture[] DestroyStages;

	/// <summary>
	/// The stage for the share current / needed; at or past needed, and at once when needed is 0,
	/// the last stage.
	/// </summary>
	public void TextureToPercent(float current, float needed){
		int stage = DestroyStages.Length - 1;
		if(needed > 0 && current < needed){
			stage = Mathf.FloorToInt(current / needed * stage);
		}
		GetComponent<MeshRenderer>().material.mainTexture = DestroyStages[stage];
	}

	public void ResetTexture(){
		GetComponent<MeshRenderer>().material.mainTexture = DestroyStages[0];
	}
}
