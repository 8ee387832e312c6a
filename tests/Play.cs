// Drives the game as the host does: the scenes it builds, clicks on what a frame drew.
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // A new run: the title screen starts (tuning, catalog), then the scene asked for is loaded.
    // What is set up before the title starts (saved values, the screen) comes first.
    public static void Start(string scene, System.Action before = null)
    {
        Engine.Reset();
        TGameManager.instance = new TGameManager();
        TGameManager.inAppMenu = false;
        TGameManager.msgBooster = string.Empty;
        Scenes.Register();
        if (before != null) before();
        Load("Scena_enter");
        if (scene != "Scena_enter") Load(scene);
    }

    public static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
        Engine.Frame();
    }

    public static GuiElement Find(string text) { return Engine.drawn.Find(e => e.text == text); }

    // Clicks the centre of what the last frame drew under that text, then draws one more frame.
    public static void Click(string text)
    {
        GuiElement e = Find(text);
        Assert.True(e != null, "nothing drawn is called " + text);
        ClickAt(e.rect.x + e.rect.width / 2, e.rect.y + e.rect.height / 2);
    }

    public static void ClickAt(float x, float y)
    {
        Engine.Click(x, y);
        Engine.Frame();
        Engine.Frame();
    }
}
