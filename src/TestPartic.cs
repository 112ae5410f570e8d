/*
 * Scrolls the material's texture horizontally by one offset unit per second while the vertical
 * offset stays at 1.
 */
using UnityEngine;

public class TestPartic : MonoBehaviour {
	public MeshRenderer myRenderer;
	public Material thisMat;
	public float barada = 1;
	
	void Update () {
		barada += 1 * Time.deltaTime;
		thisMat.mainTextureOffset = new Vector2(barada,1);
	}
}
