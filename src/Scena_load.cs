/*
 * Loading screen that resets the boss flag and frees memory. After 0.2 s it shows a loading image;
 * after 1.5 s it saves GameLoadControl's target scene under "cena" and loads that scene.
 */
using UnityEngine;
using System;

public class Scena_load : MonoBehaviour
{
	private Texture2D loadingBG;
	private bool flagLoad;
	private float startTime;

    public Scena_load()
    {
    }

    // When this scene start
    public virtual void Start()
    {
        GC.Collect();
        Resources.UnloadUnusedAssets();
        TGameManager.instance.matouBoss = false;
        this.startTime = Time.time;
    }

    // Called every frame
    public virtual void Update()
    {
        // flagLoad keeps the load to a single call, even though Update keeps running until the
        // scene actually changes.
        if (Time.time < startTime + 1.5f) return;
        if (!flagLoad)
        {
            flagLoad = true;
            // Save in PlayerPrefs and cleanup
            PlayerPrefs.SetString("cena", GameLoadControl.GetInstance().cenaToLoad);
            // The reference is dropped before unloading so that the loading texture can be
            // released.
            loadingBG = null;
            Resources.UnloadUnusedAssets();
            Application.LoadLevel(GameLoadControl.GetInstance().cenaToLoad);
        }
	}

    // When this scene render with GUI
    public virtual void OnGUI()
    {
        if (Time.time < startTime + 0.2f) return;  // Wait a bit
        if (loadingBG == null) loadingBG = (Texture2D)Resources.Load("Textures/Loading", typeof(Texture2D));
        if (loadingBG) GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingBG);
    }

	public virtual void  Main()
	{
	}
}
