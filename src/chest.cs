/*
 * Pays the player a random coin amount once, then shows a floating label and removes itself. Start
 * derives the coin range from the game manager's per-level amount; the first trigger contact by an
 * object named Player with an inventory records timeDrop, which Update and OnGUI use as the opened
 * marker and timer.
 */
using UnityEngine;

[System.Serializable]
public class chest : MonoBehaviour {

	public int level;
	private float timeDrop;
	private int coinsMin;
	private int coinsMax;
	private int coinsGive;
	private Camera cam;
	AudioClip som;

	// Use this for initialization
	void  Start (){
		this.timeDrop = 0;
		this.coinsMin = 10;
		this.coinsMax = 50;
		this.coinsGive = 0;
		
		cam = Camera.main;
		
		if(this.level == 1)
		{
			this.coinsMax = (int)TGameManager.instance.granaBauLevel1;
			// The minimum is half the maximum.
			this.coinsMin = this.coinsMax/2;
		}
		else if(this.level == 2)
		{
			this.coinsMax = (int)TGameManager.instance.granaBauLevel2;
			this.coinsMin = this.coinsMax/2;
		}
		if(this.level == 3)
		{
			this.coinsMax = (int)TGameManager.instance.granaBauLevel3;
			this.coinsMin = this.coinsMax/2;
		}
		if(this.level == 4)
		{
			this.coinsMax = (int)TGameManager.instance.granaBauLevel4;
			this.coinsMin = this.coinsMax/2;
		}
		som = (AudioClip)Resources.Load("Sons/Bau", typeof(AudioClip));
		gameObject.AddComponent(typeof(AudioSource));
	}
	
	// Update is called once per frame
	void  Update (){
		// Zero means unopened; the chest is destroyed three seconds after opening.
		if(this.timeDrop> 0 && Time.time > (this.timeDrop + 3))
		{
			Destroy(gameObject);
		}
	}
	
	void  OnGUI (){
		
		if(this.timeDrop > 0)
		{
			Vector3 posicao = cam.WorldToScreenPoint(this.transform.position);
            // Centres the label, whose width is 20% of the screen, and flips y for GUI
            // coordinates.
            posicao.x = posicao.x - Screen.width * 0.2f/2;
			posicao.y = Screen.height - posicao.y;
			
			Rect layout = new Rect(posicao.x,posicao.y,Screen.width * 0.2f,Screen.height * 0.1f);
			GUI.Label(layout, "+" + this.coinsGive + " coins");
		}
	}
	
	void OnTriggerStay (Collider other){
		if(this.timeDrop == 0)
		{
			if(other.gameObject.name == "Player"){
				TInventario inventario = (TInventario)other.gameObject.transform.GetComponent(typeof(TInventario));
				if(inventario != null)
				{
					this.timeDrop = Time.time;
					// Integer Range excludes the maximum, so a maximum of 50 gives 25 to 49.
					this.coinsGive = Random.Range(this.coinsMin,this.coinsMax);
					inventario.grana = inventario.grana + this.coinsGive;
					inventario.Save(null, null);
					transform.renderer.enabled = false;
					
					if (som && audio){	// Duas verificações, dependendo o que atualizar
						audio.clip = som;
						audio.Play ();
					}
				}
			}
		}
	}
	
	
}
