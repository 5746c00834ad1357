// The nine treatment scenes that PlateController loads: one builder for what every treatment
// scene has, and each scene's own steps.
using UnityEngine;
using static Instrument;

public static partial class Scenes
{
    static void RegisterTreatments()
    {
        Engine.Scenes["Bear"] = Bear;
        Engine.Scenes["Girafe"] = Girafe;
        Engine.Scenes["Elephant"] = Elephant;
        Engine.Scenes["Dragon"] = Dragon;
        Engine.Scenes["Doll"] = Doll;
        Engine.Scenes["Duck"] = Duck;
        Engine.Scenes["Gnome"] = Gnome;
        Engine.Scenes["Robot_1"] = Robot1;
        Engine.Scenes["Robot_2"] = Robot2;
    }

    static T Treatment<T>() where T : GameController, new()
    {
        Camera();
        var game = Obj("Game").AddComponent<T>();
        Sprite("Patient", 0, 0, 0.5f, null);
        game.Blocker = Obj("Blocker", 0, 0, -1);
        Box(game.Blocker, 4, 2);
        var ui = Obj("UI");
        game.ScreeUiController = ui.AddComponent<ScreeUIController>();
        var toolbar = Anchor(ui, "ToolbarAnchor", AnchorType.LeftMiddle, -8).gameObject;
        var kinds = new[] { Scissors, Tweezers, Stapler, Lighter, Instrument.Ointment };
        for (int i = 0; i < kinds.Length; i++)
        {
            var element = SlidingElement(kinds[i].ToString(), 0.2f, 0.6f - 0.3f * i, toolbar, new Vector3(-0.6f, 0, 0), 0.05f * i);
            Sprite("Icon", 0, 0, -0.01f, element.gameObject);
            element.gameObject.AddComponent<Animation>().AddClip(AnimClip(0.75f), "kachanieKnopki");
            var button = element.gameObject.AddComponent<InstrumentButton>();
            button.InstrumentType = kinds[i];
            game.AllInstruments.Add(button);
        }
        Button("Home", -0.2f, -0.2f, 0, Anchor(ui, "HomeAnchor", AnchorType.RightUp, -8).gameObject, game.OnBtnReception);
        game.Shtorka = Curtain();
        var tray = Obj("Podnos", 0, 0, 0, Obj("PodnosRoot", 0.9f, -0.7f));
        Sprite(tray);
        Box(tray, 0.6f, 0.3f);
        game.PodnosController = tray.AddComponent<PodnosController>();
        var result = Obj("Result", 0, 2.5f, -3);
        Sprite(result);
        Box(result, 1, 0.6f);
        game.PlateGameController = result.AddComponent<PlateGameController>();
        game.PlateGameController.IdTextMesh = Obj("ResultId", 0.2f, 0.1f, -0.1f, result).AddComponent<TextMesh>();
        game.PlateGameController.AgeTextMesh = Obj("ResultAge", 0.2f, -0.1f, -0.1f, result).AddComponent<TextMesh>();
        game.PlateGameController.Check = Sprite("Check", -0.3f, 0, -0.1f, result).gameObject;
        game.PlateGameController.Check.transform.localScale = Vector3.one * 0.1f;
        MusicAndSound("Game Music");
        return game;
    }

    // A step on its own object; what it shows lies on <name>Area, inactive until the step begins.
    static S Step<S>(GameController game, string name, Instrument need) where S : GameStep, new()
    {
        var step = Obj(name + "Step").AddComponent<S>();
        step.NeedInstrument = need;
        step.Object = Obj(name + "Area", 0, 0, 0, null, false);
        game.Steps.Add(step);
        return step;
    }

    static H Handler<H>(GameStep step, string name, float x, float y, float width, float height) where H : HandlerBase, new()
    {
        var g = Obj(name, x, y, 0, step.Object);
        Sprite(g);
        var handler = g.AddComponent<H>();
        handler.Collider = Box(g, width, height, false);
        step.Handlers.Add(handler);
        return handler;
    }

    static Transform Particles(string name, GameObject parent)
    {
        var g = Obj(name, 0, 0, -0.05f, parent, false);
        g.AddComponent<ParticleSystem>().emitting = false;
        return g.transform;
    }

    static void Door(GameController game)
    {
        var door = Handler<DoorHandler>(Step<DoorGameStep>(game, "Door", None), "Door", 0, 0, 0.8f, 1);
        door.Animator = door.gameObject.AddComponent<Animator>();
        door.Animator.state = "Closed";
        door.DoorSound = Clip("Door");
    }

    static void Cut(GameController game, string name, float maxDistance)
    {
        var cut = Handler<HandlerScissors>(Step<GameStep>(game, name, Scissors), name, 0.3f, 0.1f, 0.3f, 0.8f);
        cut._maxDistance = maxDistance;
        cut.Punktir = Sprite("Punktir", 0, 0, -0.01f, cut.gameObject).gameObject;
        cut.RazreztTransform = Obj("Razrez", 0, 0, -0.02f, cut.gameObject, false).transform;
        Sprite(cut.RazreztTransform.gameObject);
    }

    static void Staples(GameController game)
    {
        var step = Step<StaplerGameStep>(game, "Staples", Stapler);
        step.RazrezEndSprite = new Sprite { name = "RazrezClosed" };
        var wound = Handler<HandlerStapler>(step, "Wound", 0.2f, 0, 0.4f, 0.3f);
        wound.Razrez = wound.GetComponent<SpriteRenderer>();
        for (int i = 0; i < 3; i++)
            wound.Scobs.Add(Obj("Scoba" + (i + 1), -0.1f + 0.1f * i, 0, -0.01f, wound.gameObject, false));
    }

    static void Ointment(GameController game)
    {
        var bruise = Handler<HandlerOintment>(Step<OintmentGameStep>(game, "Ointment", Instrument.Ointment), "Bruise", -0.2f, -0.3f, 0.5f, 0.4f);
        bruise.SpritesList.Add(bruise.GetComponent<SpriteRenderer>());
        for (int i = 0; i < 3; i++)
            bruise.Ointments.Add(Sprite("Oint" + (i + 1), -0.1f + 0.1f * i, 0, -0.01f, bruise.gameObject).gameObject);
    }

    static void Burn(GameController game)
    {
        var burn = Handler<HandlerFire>(Step<FireGameStep>(game, "Burn", Lighter), "Burn", 0, 0.2f, 0.5f, 0.4f);
        burn.Ojog = Sprite("Ojog", 0, 0, -0.01f, burn.gameObject, 0);
        burn.Scobes.Add(Sprite("Scobes", 0, 0, -0.02f, burn.gameObject));
        burn.FireParticles = Particles("Fire", burn.gameObject);
    }

    static void Weld(GameController game)
    {
        var weld = Handler<WeldHandler>(Step<GameStep>(game, "Weld", Lighter), "Weld", 0.2f, -0.2f, 0.5f, 0.4f);
        weld.Sore = Sprite("WeldSore", 0, 0, -0.01f, weld.gameObject).transform;
        weld.FireParticles = Particles("WeldFire", weld.gameObject);
    }

    static HomutGameStep Clamp(GameController game)
    {
        var step = Step<HomutGameStep>(game, "Clamp", None);
        var clamp = Handler<HomutController>(step, "Clamp", 0, 0.2f, 0.5f, 0.4f);
        Set(clamp, "Gear", Sprite("Gear", 0, 0, -0.01f, clamp.gameObject).transform);
        Set(clamp, "Vint1", Sprite("Screw1", -0.1f, 0.1f, -0.01f, clamp.gameObject).transform);
        Set(clamp, "Vint2", Sprite("Screw2", 0.1f, 0.1f, -0.01f, clamp.gameObject).transform);
        var oil = Obj("Oil", 0, -0.2f, -0.05f, clamp.gameObject);
        var sound = oil.AddComponent<AudioSource>();
        sound.clip = Clip("Oil");
        sound.loop = true;
        Set(clamp, "_oil", oil.AddComponent<ParticleSystem>());
        clamp.Screw = Clip("Screw");
        clamp.ShakeClip = Clip("Clamp Shake");
        step.StartEvent.AddListener(clamp.Shake);
        return step;
    }

    static void File(GameController game, float maxDistance)
    {
        var claw = Handler<HandlerOtpil>(Step<GameStep>(game, "Claw", None), "Claw", 0.4f, 0, 0.3f, 0.6f);
        claw._maxDistance = maxDistance;
        claw.Punktir = Sprite("ClawPunktir", 0, 0, -0.01f, claw.gameObject).gameObject;
        claw.Otpil = Sprite("Filing", 0, 0.2f, -0.02f, claw.gameObject).transform;
    }

    static CleanerGameStep Cleaner(GameController game, string name)
    {
        var step = Step<CleanerGameStep>(game, name, None);
        var cleaner = Obj("Cleaner", 0, 0, 0, Obj("CleanerRoot", 0, -0.6f, 0, step.Object));
        Sprite(cleaner);
        Box(cleaner, 0.3f, 0.5f);
        cleaner.AddComponent<Animation>().AddClip(AnimClip(0.75f), "kachanieCleaner");
        step.CleanerController = cleaner.AddComponent<CleanerController>();
        step.CleanerController.InteractCenter = Obj("Nozzle", 0, 0.2f, 0, cleaner).transform;
        step.CleanerController.Effect = Sprite("Suction", 0, 0.2f, -0.01f, cleaner).gameObject;
        var sore = Engine.Asset(Obj("Sore"));
        sore.layer = 8;
        Sprite(sore);
        sore.AddComponent<CircleCollider2D>().radius = 0.05f;
        step.SoreTemplate = sore;
        return step;
    }

    static void Bear()
    {
        var game = Treatment<BearGameController>();
        var bonesTray = Obj("BonesPodnos", 0, 0, 0, Obj("BonesPodnosRoot", 0, -0.7f));
        Sprite(bonesTray);
        game.BonesPodnosController = bonesTray.AddComponent<BonesPodnosController>();
        Door(game);
        Cut(game, "Cut", 100);

        var bones = Step<BonesGameStep>(game, "Bones", None);
        bones.Bones = new SpriteRenderer[2];
        bones.BonesBroken = new SpriteRenderer[2];
        bones.BoneParts = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            string n = (i + 1).ToString();
            float x = -0.4f + 0.8f * i;
            bones.Bones[i] = Sprite("Bone" + n, x, 0.3f, 0, bones.Object);
            bones.BonesBroken[i] = Sprite("BrokenBone" + n, x, 0.3f, 0, bones.Object);
            var part = Obj("BonePart" + n, x, 0.3f, -0.2f, bones.Object);
            Sprite(part);
            Box(part, 0.2f, 0.2f);
            var bone = part.AddComponent<BoneController>();
            bone.Target = Sprite("BoneTarget" + n, x, 0.3f, -0.1f, bones.Object, 0);
            bone.Take = Clip("Bone Take");
            bone.Put = Clip("Bone Put");
            bone.Return = Clip("Bone Return");
            bones.BoneParts[i] = part.transform;
        }

        var tubes = Step<TubesGameStep>(game, "Tubes", None);
        tubes.TubesCount = 1;
        var place = Obj("TubePlace", -0.3f, 0.1f, -0.2f);
        var tube = Obj("Tube", 0.9f, -0.4f, 0, place);
        Sprite(tube);
        Box(tube, 0.2f, 0.3f, false);
        var tubeController = tube.AddComponent<TubeController>();
        tubeController.EnableColliderOnStart = false;
        tubeController.Target = Sprite("TubeTarget", 0, 0, 0.05f, place, 0);
        tubeController.Filled = new Sprite { name = "TubeFilled" };
        tubeController.Take = Clip("Tube Take");
        tubeController.Put = Clip("Tube Put");
        tubeController.Return = Clip("Tube Return");
        tubeController.ShakeClip = Clip("Tube Shake");
        tubes.Bones = new[] { tubeController };
        tubes.StartEvent.AddListener(tubeController.Shake);

        Staples(game);
        Ointment(game);
    }

    static void Girafe()
    {
        var game = Treatment<GirafeGameController>();
        var mechanism = Obj("Mechanism", 0, 0.5f, 0.1f).AddComponent<Animation>();
        mechanism.AddClip(AnimClip(1), "mechanism");
        game.MechanicalPartsAnimations.Add(mechanism);
        Clamp(game).StartEvent.AddListener(game.MechanicalAnimation);
        Burn(game);
        Weld(game);
    }

    static MusorController Musor(GameStep step, string name, float x, float y)
    {
        var g = Obj(name, x, y, -0.3f, step.Object);
        Sprite(g);
        Box(g, 0.15f, 0.15f);
        var musor = g.AddComponent<MusorController>();
        musor.TakeSound = Clip("Take");
        return musor;
    }

    static void Elephant()
    {
        var game = Treatment<GameController>();
        var tweezers = Step<TweezersGameStep>(game, "Trash", Tweezers);
        tweezers.MusorCount = 3;
        tweezers.PodnosController = game.PodnosController;
        var trash1 = Musor(tweezers, "Trash1", -0.4f, 0.2f);
        var trash2 = Musor(tweezers, "Trash2", 0.4f, 0.2f);
        var stick = Musor(tweezers, "Stick", 0, 0.4f);
        var spring = Obj("Spring", 0, -0.1f, -0.2f, tweezers.Object);
        Sprite(spring);
        Box(spring, 0.2f, 0.2f);
        var springAnimator = spring.AddComponent<SpringAnimator>();
        springAnimator._spring1 = new[] { Sprite("Coil1", 0, 0, -0.01f, spring).transform, Sprite("Coil2", 0, 0.05f, -0.01f, spring).transform };
        springAnimator._spring2 = new[] { Sprite("Coil3", 0, 0.1f, -0.01f, spring).transform, Sprite("Coil4", 0, 0.15f, -0.01f, spring).transform };
        springAnimator._attachments = new[] { trash1.transform, trash2.transform, stick.transform };
        springAnimator._attachmentsIndex = new[] { 1, 2, 3 };
        springAnimator.sound = Clip("Spring");
        spring.AddComponent<ButtonHandler>().ButtonEvent.AddListener(springAnimator.Shake);

        var dirt = Cleaner(game, "Dirt");
        for (int i = 0; i < 2; i++)
        {
            dirt.EmitVataPoints.Add(Obj("DirtPoint" + (i + 1), -0.4f + 0.8f * i, 0.2f).transform);
            dirt.Particles.Add(Obj("Dust" + (i + 1), -0.4f + 0.8f * i, 0.2f, -0.1f, null, false));
        }
        var musors = new[] { trash1, trash2, stick };
        for (int i = 0; i < musors.Length; i++)
        {
            int index = i;
            musors[i].Event.AddListener(() => springAnimator.AnimateAttachment(index));
        }
        trash1.OnCollected.AddListener(() => dirt.EmitVataFrom(0));
        trash1.OnCollected.AddListener(trash2.MoveUp);
        trash1.OnCollected.AddListener(stick.MovePalka);
        trash2.OnCollected.AddListener(() => dirt.EmitVataFrom(1));
        trash2.OnCollected.AddListener(stick.MovePalkaOposite);
        trash2.OnCollected.AddListener(stick.Shake);
    }

    static void Dragon()
    {
        var game = Treatment<GameController>();
        var burns = Handler<HandlerFireMultiOjog>(Step<GameStep>(game, "Burns", Lighter), "Burns", 0, 0.2f, 0.6f, 0.4f);
        burns.Ojog = new[] { Sprite("Ojog1", -0.1f, 0, -0.01f, burns.gameObject, 0), Sprite("Ojog2", 0.1f, 0, -0.01f, burns.gameObject, 0) };
        burns.Scobes.Add(Sprite("Scobes", 0, 0, -0.02f, burns.gameObject));
        burns.FireParticles = Particles("Fire", burns.gameObject);
        var seam = Handler<HandlerFirePunktir>(Step<GameStep>(game, "Seam", Lighter), "Seam", 0, -0.2f, 0.8f, 0.3f);
        seam.FireParticles = Particles("SeamFire", seam.gameObject);
        File(game, 500);
    }

    // Two rooms (the controller's Scenes) and a curtain step that switches from the first to the second.
    static void Rooms(GameController game)
    {
        var first = Sprite("Room1", 0, 0, 0.4f, null).gameObject;
        var second = Sprite("Room2", 0, 0, 0.4f, null).gameObject;
        second.SetActive(false);
        game.Scenes.Add(first);
        game.Scenes.Add(second);
        var curtain = Step<ShtorkaGameStep>(game, "Curtain", None);
        curtain.Object.transform.position = new Vector3(0, 0, -9);
        curtain.SpriteRenderer = Sprite(curtain.Object, 0, 0);
        curtain.NextScene = 2;
        curtain.ObjectsToDeactivate.Add(Sprite("ToyInRoom1", 0, 0, 0.3f, null).gameObject);
        curtain.ObjectsToActivate.Add(Obj("ToyInRoom2", 0, 0, 0.3f, null, false));
    }

    static void Doll()
    {
        var game = Treatment<GameController>();
        game.m_dolle = true;
        Cut(game, "Cut", 500);
        Rooms(game);
        Ointment(game);
    }

    static void Duck()
    {
        var game = Treatment<GameController>();
        game.m_duck = true;
        Cut(game, "Cut", 100);
        Rooms(game);
        Door(game);
        Clamp(game);
        Ointment(game);
    }

    static void Gnome()
    {
        var game = Treatment<GameController>();
        var water = Obj("Water", 0.2f, 0.1f, -0.1f);
        water.layer = 8;
        water.AddComponent<CircleCollider2D>().radius = 0.1f;
        var waterController = water.AddComponent<WaterController>();
        waterController.WaterSprite = Sprite(water);
        waterController.ac_rotateWater = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.4f), new Keyframe(1, 0));
        Cleaner(game, "Puddle").ExplicitSoreCount = 1;
        Cut(game, "Cut", 100);
        Staples(game);
    }

    static void Robot1()
    {
        var game = Treatment<GameController>();
        Door(game);
        Staples(game);
        Ointment(game);
    }

    static void Robot2()
    {
        var game = Treatment<GameController>();
        Cut(game, "Cut", 100);
        Weld(game);
        File(game, 100);
    }
}
