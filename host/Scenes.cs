// The scenes of the game's build. The engine's scene files are not written: these objects stand
// for them, with only what the scripts look up or the inspector sets, and blank art for the
// inspector's textures and skins.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Scena_enter"] = () =>
        {
            Add("Scena_enter", typeof(Scena_enter));
            Add("TigerStoreListener", typeof(TigerStoreListener));
        };
        foreach (Type screen in new[] { typeof(Scena_menu), typeof(Scena_instruct), typeof(Scena_lore), typeof(Scena_final), typeof(Scena_load) })
            Engine.scenes[screen.Name] = () => Add(screen.Name, screen);
        Engine.scenes["Scena01"] = Level;
    }

    // The first level: the player, the follow camera, the NPC cameras and screens, a chest.
    static void Level()
    {
        Transform relative = new GameObject("CameraRelative").transform;
        GameObject player = new GameObject("Player");
        player.transform.parent = relative;
        player.AddComponent(typeof(TInventario));
        player.AddComponent(typeof(TAtributos));
        Inspect(player.AddComponent(typeof(PlayerPoder)));
        player.AddComponent(typeof(Collider));

        GameObject main = new GameObject("Main Camera");
        main.transform.position = new Vector3(0, 20, -10);
        main.AddComponent(typeof(Camera));
        ((SmoothFollow)main.AddComponent(typeof(SmoothFollow))).target = player.transform;

        Camera[] cams = new Camera[5];
        for (int i = 0; i < 5; i++)
        {
            cams[i] = (Camera)new GameObject("cam" + (i + 1)).AddComponent(typeof(Camera));
            cams[i].enabled = i == 0;
        }
        ((Camera)new GameObject("CameraGate").AddComponent(typeof(Camera))).enabled = false;

        GameObject npc = new GameObject("NPC");
        NPC_Cam_Invent invent = (NPC_Cam_Invent)Inspect(npc.AddComponent(typeof(NPC_Cam_Invent)));
        invent.player = player.transform;
        NPC_Cam_Skills skills = (NPC_Cam_Skills)Inspect(npc.AddComponent(typeof(NPC_Cam_Skills)));
        skills.player = player.transform;
        NPC_Cam_Itens itens = (NPC_Cam_Itens)Inspect(npc.AddComponent(typeof(NPC_Cam_Itens)));
        invent.cam1 = skills.cam1 = itens.cam1 = cams[0];
        invent.cam2 = skills.cam2 = itens.cam2 = cams[1];
        invent.cam3 = skills.cam3 = itens.cam3 = cams[2];
        invent.cam4 = skills.cam4 = itens.cam4 = cams[3];
        invent.cam5 = skills.cam5 = itens.cam5 = cams[4];

        GameObject bau = new GameObject("chest");
        bau.transform.position = new Vector3(2, 0, 4);
        bau.AddComponent(typeof(Renderer));
        bau.AddComponent(typeof(Collider));
        ((chest)bau.AddComponent(typeof(chest))).level = 1;
    }

    static Component Add(string name, Type script)
    {
        return Inspect(new GameObject(name).AddComponent(script));
    }

    // What the inspector sets: a blank texture or skin for each public one left empty.
    static Component Inspect(Component script)
    {
        foreach (FieldInfo f in script.GetType().GetFields())
        {
            if ((f.FieldType != typeof(Texture2D) && f.FieldType != typeof(GUISkin)) || f.GetValue(script) != null) continue;
            UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
            blank.name = script.GetType().Name + "." + f.Name;
            f.SetValue(script, blank);
        }
        return script;
    }
}
