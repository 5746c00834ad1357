// The reception scene 1_Reception, with one prefab per toy registered as ReceptionToys/<ToyType>.
using System;
using UnityEngine;

public static partial class Scenes
{
    static void Reception()
    {
        Camera();
        foreach (ToyType toy in Enum.GetValues(typeof(ToyType)))
        {
            var prefab = Engine.Asset(Obj(toy.ToString()));
            Sprite(prefab);
            Box(prefab, 0.4f, 0.5f);
            prefab.AddComponent<ReceptionToyController>().ToyType = toy;
            Resources.Register("ReceptionToys/" + toy, prefab);
        }
        var reception = Obj("Reception").AddComponent<ReceptionSceneController>();
        for (int i = 0; i < 6; i++)
            reception.ChairPoints.Add(Sprite("Chair" + (i + 1), -1.5f + 0.6f * i, -0.3f, 0, null).transform);
        reception.Shtorka = Curtain();

        var card = Obj("Card", 0, 1.8f, 0, null, false);
        var plate = card.AddComponent<PlateController>();
        Sprite(card);
        plate.mg_preloader = Obj("Preloader", 0, 0, 0.5f, null, false);
        plate.ms_preloader = Sprite(plate.mg_preloader, 0, 0);
        plate.MainSprite = Sprite("MainSprite", -0.3f, 0.1f, -0.1f, card);
        plate.SmallSprite = Sprite("SmallSprite", 0.3f, 0.3f, -0.1f, card);
        plate.IdTextMesh = Obj("Id", 0.3f, 0, -0.1f, card).AddComponent<TextMesh>();
        plate.AgeTextMesh = Obj("Age", 0.3f, -0.15f, -0.1f, card).AddComponent<TextMesh>();
        Button("Heal", 0, -0.4f, -0.5f, card, plate.OnHill);
        reception.PlateController = plate;

        Button("Back", -1.5f, 0.8f, -1, null, reception.Back);
        MusicAndSound("Reception Music");
    }
}
