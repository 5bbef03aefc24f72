// The host's part, which the Unity player plays in the real game: builds the game's four scenes as
// their scene files would, starts at build index 0, runs the player loop and relays typed commands
// as button presses.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        PlayerLoop.Start(BuildScene);
    }

    /// <summary>
    /// "Type.Method" or "Type.Method N" presses a button, "wait S" runs S seconds of game time and
    /// "show" prints the scene.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "wait")
        {
            int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime);
            for (int i = 0; i < frames && !Application.hasQuit; i++)
            {
                PlayerLoop.Frame();
            }
        }
        else if (words[0] == "show")
        {
            Show();
        }
        else
        {
            Press(words[0].Split('.'), words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
        }
    }

    /// <summary>
    /// Calls the public method on the active component of that type, as a button's On Click does,
    /// then runs one frame.
    /// </summary>
    static void Press(string[] name, object[] args)
    {
        Type type = typeof(Splash).Assembly.GetType(name[0]);
        Component target = type == null ? null : Find(type);
        if (target == null)
        {
            Console.WriteLine("No active " + name[0] + " in scene " + SceneManager.GetActiveScene().buildIndex);
            return;
        }
        type.GetMethod(name[1]).Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        PlayerLoop.Frame();
    }

    static Component Find(Type type)
    {
        return PlayerLoop.objects.Where(o => o.activeSelf).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        foreach (GameObject o in PlayerLoop.objects.Where(o => o.activeSelf))
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            Button button = o.GetComponent<Button>();
            Console.WriteLine("  " + o.name
                + (text == null ? "" : " \"" + text.text + "\"")
                + (image == null ? "" : " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture))
                + (button == null ? "" : button.interactable ? " interactable" : " not interactable"));
        }
        Console.WriteLine("prefs " + string.Join(" ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
    }

    /// <summary>
    /// Builds the scene of that build index; the missions (4 to 33) are not part of this code, and
    /// load as empty scenes.
    /// </summary>
    static void BuildScene(int index)
    {
        if (index == 0)
        {
            Add<Splash>("Splash");
            Add<AdmobAds>("Admob").gameObject.tag = "Admob";
        }
        else if (index == 1)
        {
            MyMainMenu menu = Add<MyMainMenu>("MyMainMenu");
            Hide(menu.loadingScreenBG, menu.fillImage.gameObject);
        }
        else if (index == 2)
        {
            LevelSelection levels = Add<LevelSelection>("LevelSelection");
            levels.gameObject.tag = "StorySelection";
            foreach (GameObject button in levels.Buttons)
            {
                button.AddComponent<Button>().interactable = false;
                GameObject lockImage = new GameObject(button.name + "/Lock");
                lockImage.AddComponent<Image>().sprite = new Sprite { name = "Lock" };
                lockImage.transform.SetParent(button.transform);
            }
            levels.storyBoardSprie.AddComponent<Image>();
            levels.whatStoryText.gameObject.AddComponent<TextTyper>();
            Hide(levels.loadingScreenBG, levels.fillImage.gameObject, levels.storyUnlocker3);
            Add<IAPManager>("IAPManager");
            TutorialLevelSelection tutorial = Add<TutorialLevelSelection>("TutorialLevelSelection");
            Hide(tutorial.showInapp, tutorial.showStory, tutorial.showLevels, tutorial.showGun, tutorial.showLevelInfo);
        }
        else if (index == 3)
        {
            GunSelection guns = Add<GunSelection>("GunSelection");
            guns.gameObject.tag = "GunSelection";
            guns.prices = new int[] { 0, 100, 200, 300, 400 };
            guns.removeAdButton.AddComponent<AdsPurchased>();
            Hide(guns.loadingScreenBG, guns.fillImage.gameObject, guns.storeGOB, guns.inappGOB);
            Add<IAPManager>("IAPManager");
        }
    }

    static T Add<T>(string name) where T : Component
    {
        T component = new GameObject(name).AddComponent<T>();
        Fill(component);
        return component;
    }

    /// <summary>
    /// Fills each public field with a new object named after it, as the scene file links one;
    /// arrays hold 30 mission buttons, 3 stories or 5 guns.
    /// </summary>
    static void Fill(Component component)
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType.IsArray)
            {
                int length = field.Name == "Buttons" ? 30 : field.Name.StartsWith("story") ? 3 : 5;
                Array array = Array.CreateInstance(field.FieldType.GetElementType(), length);
                for (int i = 0; i < length; i++)
                {
                    array.SetValue(Make(field.FieldType.GetElementType(), field.Name + "[" + i + "]"), i);
                }
                field.SetValue(component, array);
            }
            else if (field.FieldType.IsClass)
            {
                field.SetValue(component, Make(field.FieldType, field.Name));
            }
        }
    }

    static object Make(Type type, string name)
    {
        if (type == typeof(GameObject))
            return new GameObject(name);
        else if (type == typeof(Transform))
            return new GameObject(name).transform;
        else if (type == typeof(Image) || type == typeof(Text))
            return new GameObject(name).AddComponent(type);
        else if (type == typeof(Sprite))
            return new Sprite { name = name };
        else if (type == typeof(string))
            return name;
        return null;
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (GameObject o in objects)
        {
            o.SetActive(false);
        }
    }
}
