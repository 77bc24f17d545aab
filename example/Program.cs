// Does the Unity engine's part for the game's one scene, and no more.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.Console;

public static class Program
{
    /// <summary>
    /// Set by the scene builder in Boot and read by Main and the tests.
    /// </summary>
    public static Town town;
    public static Cannon cannon;
    public static UIScaler scaler;
    /// <summary>
    /// Indexed by Enemy.Type: prefab i carries an Enemy of type i, so the tests spawn a type with
    /// prefabs[(int)type].
    /// </summary>
    public static GameObject[] prefabs;

    public static void Boot()
    {
        // The prefabs are assets: made before the scene loads, they are not in it.
        prefabs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            prefabs[i] = new GameObject { layer = 8 };
            prefabs[i].AddComponent<Enemy>().type = (Enemy.Type)i;
            prefabs[i].AddComponent<Collider>();
        }
        // LoadScene clears Engine.objects before it calls this builder, so Frame never runs the
        // prefabs and Raycast and FindObjectsOfType never see them.
        Engine.scenes[0] = () =>
        {
            town = new GameObject().AddComponent<Town>();
            town.bar = new GameObject().AddComponent<Slider>();
            town.sText = new GameObject().AddComponent<Text>();
            town.endScreen = new GameObject();
            new GameObject().AddComponent<EnemySpawner>().enemyPrefabs = prefabs;
            var c = new GameObject();
            c.transform.position = new Vector3(0f, 0f, -0.5f);
            c.transform.rotation = Quaternion.Euler(-45, 0, 0);
            var muzzle = new GameObject().transform;
            muzzle.position = new Vector3(0f, 1f, -0.5f);
            muzzle.SetParent(c.transform);
            c.AddComponent<LineRenderer>();
            cannon = c.AddComponent<Cannon>();
            cannon.turn = new GameObject().AddComponent<Slider>();
            // The tests find that 2 leaves the cannon upright, while 0 and 4 tilt it 8 degrees to
            // either side.
            cannon.turn.value = 2;
            scaler = new GameObject().AddComponent<UIScaler>();
            // Puts a new RectTransform into every public field of UIScaler, so each such field
            // must be able to hold one, or SetValue throws.
            foreach (var f in typeof(UIScaler).GetFields()) { f.SetValue(scaler, new GameObject().AddComponent<RectTransform>()); }
        };
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Screen size comes from the first two arguments, which int.Parse must accept, or else is 1080
    /// by 1920; the first frame runs every Start and Update once before the layout is printed.
    /// </summary>
    public static void Main(string[] args)
    {
        (Screen.width, Screen.height) = args.Length > 1 ? (int.Parse(args[0]), int.Parse(args[1])) : (1080, 1920);
        Boot();
        Engine.Frame(0.02f);
        foreach (var f in typeof(UIScaler).GetFields())
        {
            var r = (RectTransform)f.GetValue(scaler);
            WriteLine($"{f.Name}: size {r.sizeDelta} at {r.anchoredPosition}");
        }
        bool quit = false;
        Application.quitting += () => quit = true;
        for (string line; !quit && (line = ReadLine()) != null;)
        {
            var w = line.Split(' ');
            // The last word is read as the number, so a one-word command such as blue has none;
            // turn or wait with no number falls to default.
            bool number = float.TryParse(w[^1], out float v);
            switch (w[0])
            {
                case "turn" when number: cannon.turn.value = v; break;
                case "blue": cannon.AttackBlue(); break;
                case "orange": cannon.AttackOrange(); break;
                case "purple": cannon.AttackPurple(); break;
                case "restart": town.Restart(); break;
                // continue skips the frame and the report; the loop stops once the quitting event
                // has set quit.
                case "quit": town.Quit(); continue;
                // Starting at 0.01 gives one frame per whole 0.02 of v: wait 1 runs t from 0.01 to
                // 0.99, which is 50 frames, and one more frame follows the switch.
                case "wait" when number: for (float t = 0.01f; t < v; t += 0.02f) { Engine.Frame(0.02f); } break;
                default: continue;
            }
            Engine.Frame(0.02f);
            WriteLine($"{town.sText.text} | health {town.bar.value} | beam {cannon.GetComponent<LineRenderer>().GetPosition(1)} | game over {town.endScreen.activeSelf}");
            foreach (var e in Object.FindObjectsOfType<Enemy>()) { WriteLine($"{e.type} enemy at {e.transform.position}"); }
        }
    }
}
