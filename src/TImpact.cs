using UnityEngine;

public class TImpact : MonoBehaviour {

	// The attack that this projectile or shield carries.
	public TAtaqueStruct ataqueStruct;
}
