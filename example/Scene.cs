// The host's part of the game's scene: builds its objects as Unity would load them, fills the scripts' fields
// by name as Unity's serializer does, and shows the screen as text.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public GameScript game;
    public WinnerScript winner;
    public WheelScript wheel;
    public AnimalScript[] slots = new AnimalScript[28];
    public ButtonBetScript[] buttons = new ButtonBetScript[13];

    /// <summary>
    /// The order of steps matters: the scripts are created, the Game script's own image and button
    /// fields are linked to the scene objects, then Fill gives every field still null a fresh
    /// object, and only then are the texts set, since those Text objects exist only after Fill.
    /// Awake and Start have not run yet; they run at the first PlayerLoop.Step.
    /// </summary>
    public Scene(string prefsFile)
    {
        // Clearing first keeps objects of an earlier Scene from being found by FindObjectOfType or
        // stepped with this one.
        PlayerLoop.Clear();
        PlayerPrefs.UseFile(prefsFile);
        Screen.width = 1080;
        Screen.height = 1920;

        Add<CameraFollowScript>("Main Camera", typeof(Camera)).GetComponent<Camera>().orthographicSize = 9;
        winner = Add<WinnerScript>("imgWinner", typeof(Image), typeof(AudioSource));
        wheel = Add<WheelScript>("wheelImage", typeof(Image));
        for (int i = 0; i < slots.Length; i++)
        {
            string tag = ((AnimalScript.TagOfWheel)i).ToString();
            // The object name is the enum name without its first four characters, and imgName is
            // the enum name without its first five and last two, camel-cased.
            slots[i] = Add<AnimalScript>("img" + tag.Substring(4), typeof(Image));
            slots[i].myTag = (AnimalScript.TagOfWheel)i;
            slots[i].imgName = CamelName(tag.Substring(5, tag.Length - 7));
        }
        for (int i = 0; i < buttons.Length; i++)
        {
            // Drops the first seven characters of the enum name, so Button_Dragon gives "Dragon",
            // the object "btnDragon" and the imageName "dragon".
            string tag = ((ButtonBetScript.TagOfButton)i).ToString().Substring(7);
            buttons[i] = Add<ButtonBetScript>("btn" + tag.Replace("_", ""), typeof(Button), typeof(AudioSource));
            buttons[i].myTag = (ButtonBetScript.TagOfButton)i;
            buttons[i].imageName = CamelName(tag);
        }
        game = Add<GameScript>("GameScript", typeof(AudioSource));
        game.wheelImage = wheel.GetComponent<Image>();
        game.imgWinner = winner.GetComponent<Image>();
        foreach (AnimalScript slot in slots)
        {
            // Each slot's object name must match a field of GameScript, apart from letter case; a
            // name with no such field makes GetField return null and SetValue throw.
            Link(game, slot.name, slot.GetComponent<Image>());
        }
        foreach (ButtonBetScript button in buttons)
        {
            Link(game, button.name, button.GetComponent<Button>());
        }

        // Fill comes after Link so the linked Image and Button fields are no longer null and keep
        // the scene's own components.
        foreach (MonoBehaviour script in new MonoBehaviour[] { winner, wheel, game }.Concat(slots).Concat(buttons))
        {
            Fill(script);
        }
        foreach (ButtonBetScript button in buttons)
        {
            button.txtBet.text = "0";
        }
        // The last two bet buttons start at odds 2.
        buttons[11].UpdateOddValue(2);
        buttons[12].UpdateOddValue(2);
        game.txtMinBet.text = "1";
        game.txtWin.text = "0";
        // Play sits above Insert (-4.2 over -14.2), so IsPlayInPlace is true at launch.
        game.btnPlay.transform.localPosition = new Vector3(0, -4.2f, 0);
        game.btnInsert.transform.localPosition = new Vector3(0, -14.2f, 0);
    }

    private static T Add<T>(string name, params Type[] components) where T : MonoBehaviour
    {
        GameObject gameObject = new GameObject(name);
        foreach (Type type in components)
        {
            gameObject.AddComponent(type);
        }
        // The listed components are added before the script, so a GetComponent call made by the
        // script already finds them. Every GameObject also gets its Transform first.
        return gameObject.AddComponent<T>();
    }

    // "Red_Rabbit" gives "redRabbit".
    private static string CamelName(string words)
    {
        // Needs at least one character; an empty string throws.
        return char.ToLower(words[0]) + words.Substring(1).Replace("_", "");
    }

    private static void Link(MonoBehaviour script, string field, Component value)
    {
        // IgnoreCase is what lets an object named "btnDragon" fill a field spelled with another
        // case.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase).SetValue(script, value);
    }

    // Each field still empty gets an object of its own, named after the field; clips too.
    private static void Fill(MonoBehaviour script)
    {
        // Only public instance fields that are still null are touched, and only those of type
        // AudioClip or a Component type; other types are left null.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(AudioClip))
            {
                // The clip's name is the field's name, which is what the stub AudioSource prints
                // as "plays …".
                field.SetValue(script, new AudioClip { name = field.Name });
            }
            else if (field.FieldType.IsSubclassOf(typeof(Component)))
            {
                // The new GameObject is named after the field, so a filled AudioSource prints that
                // field name when it plays.
                field.SetValue(script, new GameObject(field.Name).AddComponent(field.FieldType));
            }
        }
    }

    // A touch down then up on a bet button.
    public void Tap(int button)
    {
        buttons[button].ButtonBetTouchDown();
        buttons[button].ButtonBetTouchUp();
    }

    public bool IsPlayInPlace()
    {
        // Play counts as in place when its button is higher than Insert's; only the y positions
        // are compared.
        return game.btnPlay.transform.localPosition.y > game.btnInsert.transform.localPosition.y;
    }

    // The result panel's pictures, newest first.
    public string[] History()
    {
        // Reads imgR1 to imgR20 of WinnerScript by name and returns each one's sprite name, newest
        // first; a null sprite there throws.
        return Enumerable.Range(1, 20).Select(i => ((Image)typeof(WinnerScript).GetField("imgR" + i).GetValue(winner)).sprite.name).ToArray();
    }

    public string Show()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine(game.gameStatus + "  credit " + game.txtCredit.text + "  win " + game.txtWin.text + "  min bet " + game.txtMinBet.text);
        foreach (ButtonBetScript button in buttons)
        {
            screen.AppendLine(string.Format("  {0,2} {1,-14} bet {2,-7} {3}", (int)button.myTag, button.imageName, button.txtBet.text, button.txtOdd.text));
        }
        if (winner.imgAnimal1.enabled)
        {
            screen.AppendLine("winner " + (winner.imgAnimal1.sprite == null ? "" : winner.imgAnimal1.sprite.name) + " " + winner.txtOdd1.text);
        }
        // The history line is printed only while the result panel's x scale is exactly 1, which is
        // also the Transform default.
        if (winner.imgResult.transform.localScale.x == 1)
        {
            screen.AppendLine("history " + string.Join(" ", History()));
        }
        screen.AppendLine(IsPlayInPlace() ? "[Play]" : "[Insert]");
        return screen.ToString();
    }
}
