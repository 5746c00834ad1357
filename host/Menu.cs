// The menu scene 0_Start.
using UnityEngine;

public static partial class Scenes
{
    static void Menu()
    {
        Camera();
        var main = Obj("MainScene").AddComponent<MainSceneController>();
        main.SunAndMoonAnimator = Animator("SunAndMoon", 1.2f, 0.7f, "Init");
        main.DoorsAnimator = Animator("Doors", 0, -0.5f, "Closed");
        main.NightSkyRenderer = Sprite("NightSky", 0, 0, 1, null, 0);
        main.CloudAlphaTime = 1;
        main.ChangeNightTime = 1.5f;
        main.LeftCloudPoint = Obj("LeftCloudPoint", -2.2f, 0.8f, 0.5f).transform;
        main.RightCloudPoint = Obj("RightCloudPoint", 2.2f, 0.8f, 0.5f).transform;
        foreach (var name in new[] { "Clinic", "Tree", "Grass" })
            main.SpritesList.Add(Sprite(name, 0, -0.6f, 0.2f, null));
        foreach (var name in new[] { "Cloud1", "Cloud2" })
        {
            var cloud = Engine.Asset(Obj(name));
            Sprite(cloud);
            cloud.AddComponent<CloudController>();
            main.CloudsList.Add(cloud.transform);
        }
        var preStart = Obj("PreStartCloud", -0.5f, 0.9f, 0.5f);
        Sprite(preStart);
        preStart.AddComponent<CloudController>().IsPreStart = true;
        main.Shtorka = Curtain();
        main.BlockGameObject = Obj("Block", 0, 0, -8.5f, null, false);
        Box(main.BlockGameObject, 4, 2);

        var ui = Obj("UI");
        main.ScreeUiController = ui.AddComponent<ScreeUIController>();
        var play = SlidingElement("Play", 0, 0, Anchor(ui, "MiddleAnchor", AnchorType.Middle, -8).gameObject, new Vector3(0, -1.5f, 0), 0.2f);
        play.ButtonEvent.AddListener(main.PlayBtn);
        play.gameObject.AddComponent<Sound>().Click = Clip("Click");
        var corner = Anchor(ui, "RightUpAnchor", AnchorType.RightUp, -8).gameObject;
        AddMenuButton(corner, "Rate", -0.9f, global::MenuButton.rate);
        AddMenuButton(corner, "Site", -0.6f, global::MenuButton.site);
        AddMenuButton(corner, "Exit", -0.3f, global::MenuButton.exit);
        MusicAndSound("Menu Music");
    }

    static void AddMenuButton(GameObject anchor, string name, float x, MenuButton kind)
    {
        var button = SlidingElement(name, x, -0.2f, anchor, new Vector3(0, 0.6f, 0), 0.1f).gameObject.AddComponent<C_Button>();
        button.gameObject.AddComponent<Sound>().Click = Clip("Click");
        Set(button, "me_button", kind);
        Set(button, "mh_trans", button.transform);
        Set(button, "mac_clickScale", new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0.7f), new Keyframe(1, 1)));
    }
}
