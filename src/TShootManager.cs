/*
 * Spawns attacks and shields that carry a TAtaqueStruct. Atira takes the struct's own projectile
 * prefab or one of three numbered fallbacks, fires a copy from the origin transform, gives the
 * struct to its TImpact and destroys it after a delay. AtivaShield gives the struct to the TImpact
 * on the shield's "Dometracks" child.
 */
using UnityEngine;

public class TShootManager : MonoBehaviour {

	public Rigidbody projectile1;
	public Rigidbody projectile2;
	public Rigidbody projectile3;
	public Transform shield;

	// Use this for initialization
	private void Start () {

	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	public void Atira(TAtaqueStruct aAtaque)
	{
		Rigidbody projectile = aAtaque.projectile;

		if(projectile==null){ // se for null eu uso o tipo de projetil
			projectile = GetProjetil(aAtaque.projetil);
        }
        // A projetil outside 1 to 3 leaves nothing to spawn, so the attack is dropped.
        if (projectile == null)
        {
            return;
        }


		
		Rigidbody newProjectile = (Rigidbody)Instantiate(projectile,
		                                                 aAtaque.transfOrigem.position,
		                                                 aAtaque.transfOrigem.rotation);
		// Speed is tripled, so speed 5 launches at 15 units per second along the origin's forward
		// axis.
		newProjectile.velocity = aAtaque.transfOrigem.forward * (aAtaque.speed*3f);

		float tempo = 4f;
		if(aAtaque.tipo==1){ //RAIO
			tempo = 2f;
		}
		TImpact impact = (TImpact)(newProjectile.gameObject.GetComponent(typeof(TImpact)));
		impact.ataqueStruct = aAtaque;

		Destroy(newProjectile.gameObject, tempo);
	}
	
	public Transform AtivaShield(Transform aTrans, TAtaqueStruct aAtaque)
	{
		Transform go = (Transform)Instantiate(shield, aTrans.position,aTrans.rotation);
		Transform domeTrans = go.FindChild("Dometracks");
		TImpact impact = (TImpact)(domeTrans.gameObject.GetComponent(typeof(TImpact)));
		impact.ataqueStruct = aAtaque;
        
		return go;
	}

	private Rigidbody GetProjetil(int aTipo)
	{
		if(aTipo==1){
			return projectile1;
		}else if(aTipo==2){
			return projectile2;
		}else if(aTipo==3){
			return projectile3;
		}
		return null;
	}

}
