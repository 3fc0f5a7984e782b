// The game's three scenes in build order, laid out with the objects that the scripts find by name
// or are given in the inspector: 0 the main menu, 1 the track selection, 2 a track. On-screen
// controls lie in screen space, one unit to a pixel.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Index 0 builds the menu and 1 the selection. Every other index, negatives included, builds
    /// the same track layout.
    /// </summary>
    public static void Build(int level)
    {
        if (level == 0)
            Menu();
        else if (level == 1)
            Selection();
        else
            Track();
    }

    /// <summary>
    /// The parent is set first, so x and y become offsets from the parent. For example, Tyre0 at
    /// (0, 0) under Wheel0 ends up at Wheel0's own position.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
            obj.transform.parent = parent.transform;
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    static void Menu()
    {
        GameObject menu = new GameObject("MainMenu");
        menu.AddComponent<MainMenuScript>();
        menu.AddComponent<SoomlaFoo>().purchaseIDs = new[] { "remove_ads" };
        // These objects carry no components; they exist so that they can be found by name.
        foreach (string name in new[] { "HelpScreen", "ExitDialog", "RateUs", "RestoreBtn", "NewUpdate" })
            new GameObject(name);
    }

    static void Selection()
    {
        SelectionScript selection = new GameObject("Selection").AddComponent<SelectionScript>();
        // With only one name in the collection, "level_lock" gets sprite id 0.
        selection.collection = new tk2dSpriteCollectionData { spriteNames = new[] { "level_lock" } };
        selection.UpperBarLoading = new GameObject("UpperBarLoading");
        selection.UpperBarLoading.AddComponent<tk2dSlicedSprite>();
        new GameObject("BackLoading");
        for (int i = 0; i < 10; i++)
            Make("Track" + (i + 1), -4 + i % 5 * 2, i < 5 ? 1 : -1);
    }

    static void Track()
    {
        new GameObject("hcamera").AddComponent<Camera>();
        // Gas and Break keep the default scale of 1, so their hit box is only 1 by 1 pixel. A
        // press must land on their exact position.
        Make("Gas", 700, 80).AddComponent<Collider>();
        Make("Break", 100, 80).AddComponent<Collider>();
        GameObject gear = Make("Gearlevel", 400, 80);
        // The 60 by 60 scale gives a box that takes presses up to 30 pixels from (400, 80) in x
        // and y.
        gear.transform.localScale = new Vector3(60, 60, 1);
        gear.AddComponent<Collider>();
        gear.AddComponent<Animation>();
        GameObject gearBase = Make("Gear_Base", 400, 200);
        gearBase.transform.localScale = new Vector3(60, 60, 1);
        gearBase.AddComponent<Collider>();

        GameObject car = new GameObject("Car");
        car.AddComponent<Rigidbody>().mass = 1000;
        CarController controller = car.AddComponent<CarController>();
        controller.Center_of_Mass = new Vector3(0, -0.5f, 0);
        controller.Center_of_Mass_Break = new Vector3(0, -0.5f, 0.5f);
        controller.wheels = new Transform[4];
        controller.tyre = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Even-numbered wheels sit at x = -1 and odd ones at x = 1. Wheels 0 and 1 lie at y =
            // 1.5 and carry the front disks, while wheels 2 and 3 lie at y = -1.5.
            GameObject wheel = Make("Wheel" + i, i % 2 * 2 - 1, i < 2 ? 1.5f : -1.5f, car);
            wheel.AddComponent<WheelCollider>();
            controller.wheels[i] = wheel.transform;
            controller.tyre[i] = Make("Tyre" + i, 0, 0, wheel).transform;
        }
        controller.frdisks = new[] { Make("FrontDisk0", 0, 0, controller.wheels[0].gameObject).transform, Make("FrontDisk1", 0, 0, controller.wheels[1].gameObject).transform };
        controller.lights = Make("Lights", 0, -2, car);
        // While inactive, Lights is missed by GameObject.Find but still found by Engine.Find.
        controller.lights.SetActive(false);

        GameObject level = new GameObject("Level");
        level.AddComponent<LoadingNextLevel>();
        level.AddComponent<LevelPins>();
        level.AddComponent<FreeAds>();
        // This is a second object named like the one holding the LoadingNextLevel component on
        // Level; it carries no components.
        new GameObject("LoadingNextLevel");
        new GameObject("LoadingUppers").AddComponent<tk2dSlicedSprite>();
        foreach (string name in new[] { "BankPin", "MallPin", "ParkPin", "PoliceStationPin" })
            new GameObject(name);
        new GameObject("Hurdle").AddComponent<Hurdles>();
        MovePopulation walker = Make("Walker", 0, 20).AddComponent<MovePopulation>();
        walker.time = 4;
        // The walker goes from (0, 20) to WalkerEnd at (10, 20), ten units along the same row.
        walker.destPoint = Make("WalkerEnd", 10, 20);
        GameObject billboard = new GameObject("Billboard");
        billboard.AddComponent<Renderer>();
        // Texture prints its name, so show reports this texture as BillboardTexture.
        billboard.AddComponent<ChangeTexture>().texNew = new Texture { name = "BillboardTexture" };
    }
}
