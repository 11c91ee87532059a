/*
 * Swaps the MeshFilter's mesh by index: 0 gives concave, 1 convex and 2 twirl, and any other
 * value, negatives included, gives regular.
 */
using UnityEngine;

public class MeshSwitcher : MonoBehaviour 
{
	[SerializeField]
	private Mesh convex;
	[SerializeField]
	private Mesh concave;
	[SerializeField]
	private Mesh twirl;
	[SerializeField]
	private Mesh regular;
	
	public void ChangeSurface (int i)
	{
		if (i == 0) {
						this.GetComponent<MeshFilter> ().mesh = concave;
				} else if (i == 1) {
						this.GetComponent<MeshFilter> ().mesh = convex;
				} else if (i == 2) {
				
						this.gameObject.GetComponent<MeshFilter> ().mesh = twirl;
				} else {
						this.gameObject.GetComponent<MeshFilter> ().mesh = regular;
				}
	}
}
