using UnityEngine;

public class TAtaqueStruct {

	public Rigidbody projectile;	// when null, projetil picks the manager's projectile
	public int projetil;			// 1 to 3
	public Transform transfOrigem;
	public float speed;
	public int tipo;				// 1 = RAIO
}
