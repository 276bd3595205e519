// Stand-ins for two outside pieces, not their makers' code: CEvent, the event object that the ad
// plugin hands to its handlers, and the Standard Assets' ImageEffectBase, whose material is made
// from its shader.
using UnityEngine;

public class CEvent { }

public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	Material effectMaterial;

	protected Material material {
		get {
			if (effectMaterial == null) effectMaterial = new Material(shader);
			return effectMaterial;
		}
	}
}
